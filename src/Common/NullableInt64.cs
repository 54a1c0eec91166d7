namespace WeltaTia.Common
{
    /// <summary>
    /// Class to allow you to define a nullable Int64.
    /// </summary>
    public class NullableInt64 : Nullable
    {
        /// <summary>
        /// Int64 Value.
        /// </summary>
        private long m_nValue;

        /// <summary>
        /// Int64 Value.
        /// </summary>
        public long Value
        {
            get
            {
                // Throwing keeps an unset wrapper apart from a real zero. Callers must check the
                // flag before reading.
                if (!m_boHasValue)
                {
                    throw new System.Exception("Object has no value");
                }

                return m_nValue;
            }

            set
            {
                // Setting 0 still marks the wrapper as set. This class never clears the flag
                // again.
                m_boHasValue = true;
                m_nValue = value;
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableInt64"/> class.
        /// </summary>
        public NullableInt64()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableInt64"/> class.
        /// </summary>
        /// <param name="nValue">The value of the nullable.</param>
        public NullableInt64(long nValue)
        {
            // Going through the property makes this wrapper count as set, unlike the parameterless
            // constructor.
            this.Value = nValue;
        }
    }
}
