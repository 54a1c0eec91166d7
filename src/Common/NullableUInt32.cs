namespace WeltaTia.Common
{
    /// <summary>
    /// Class to allow you to define a nullable UInt32.
    /// </summary>
    public class NullableUInt32 : Nullable
    {
        /// <summary>
        /// UInt32 Value.
        /// </summary>
        private uint m_nValue;

        /// <summary>
        /// UInt32 Value.
        /// </summary>
        public uint Value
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
        /// Initialises a new instance of the <see cref="NullableUInt32"/> class.
        /// </summary>
        public NullableUInt32()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableUInt32"/> class.
        /// </summary>
        /// <param name="nValue">The value of the nullable.</param>
        public NullableUInt32(uint nValue)
        {
            // Going through the property makes this wrapper count as set, unlike the parameterless
            // constructor.
            this.Value = nValue;
        }
    }
}
