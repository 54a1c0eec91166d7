namespace WeltaTia.Common
{
    using System;

    /// <summary>
    /// Class to allow you to define a nullable Date and Time.
    /// </summary>
    public class NullableDateTime : Nullable
    {
        /// <summary>
        /// DateTime Value.
        /// </summary>
        private DateTime m_dtValue;

        /// <summary>
        /// DateTime Value.
        /// </summary>
        public DateTime Value
        {
            get
            {
                // Throwing keeps an unset wrapper apart from DateTime.MinValue, which the field
                // holds by default.
                if (!m_boHasValue)
                {
                    throw new System.Exception("Object has no value");
                }

                return m_dtValue;
            }

            set
            {
                // Assigning DateTime.MinValue still marks the wrapper as set, and this class never
                // clears the flag. The Kind of the stored value is kept as given.
                m_boHasValue = true;
                m_dtValue = value;
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableDateTime"/> class.
        /// </summary>
        public NullableDateTime()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="NullableDateTime"/> class.
        /// </summary>
        /// <param name="dtValue">The value of the nullable.</param>
        public NullableDateTime(DateTime dtValue)
        {
            // Going through the property makes this wrapper count as set, unlike the parameterless
            // constructor.
            this.Value = dtValue;
        }
    }
}
