namespace WeltaTia.Common
{
    /// <summary>
    /// Class to allow you to define a nullable Int32.
    /// </summary>
    public class NullableInt32 : Nullable
    {
        /// <summary>
        /// Int32 Value.
        /// </summary>
        private int m_nValue;

        /// <summary>
        /// Int32 Value.
        /// </summary>
        public int Value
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
        /// Initialises a new instance of the <see cref="NullableInt32"/> class.
        /// </summary>
        public NullableInt32()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableInt32"/> class.
        /// </summary>
        /// <param name="nValue">The value of the nullable.</param>
        public NullableInt32(int nValue)
        {
            // Going through the property makes this wrapper count as set, unlike the parameterless
            // constructor.
            this.Value = nValue;
        }
    }
}
