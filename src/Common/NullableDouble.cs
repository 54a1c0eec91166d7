namespace WeltaTia.Common
{
    /// <summary>
    /// Class to allow you to define a nullable Double.
    /// </summary>
    public class NullableDouble : Nullable
    {
        /// <summary>
        /// Double Value.
        /// </summary>
        private double m_lfValue;

        /// <summary>
        /// Double Value.
        /// </summary>
        public double Value
        {
            get
            {
                // Reading an unset wrapper throws instead of returning 0.0, so callers must check
                // the flag first. A stored NaN still counts as a value.
                if (!m_boHasValue)
                {
                    throw new System.Exception("Object has no value");
                }

                return m_lfValue;
            }

            set
            {
                // This class never clears the flag, so once a value is set it stays set.
                m_boHasValue = true;
                m_lfValue = value;
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableDouble"/> class.
        /// </summary>
        public NullableDouble()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableDouble"/> class.
        /// </summary>
        /// <param name="lfValue">The value of the nullable.</param>
        public NullableDouble(double lfValue)
        {
            // Going through the property sets the flag as well as the value.
            this.Value = lfValue;
        }
    }
}
