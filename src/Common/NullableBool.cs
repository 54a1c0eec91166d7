namespace WeltaTia.Common
{
	/// <summary>
	/// Class to allow you to define a nullable Boolean.
	/// </summary>
	public class NullableBool : Nullable
	{
		/// <summary>
		/// Boolean Value.
		/// </summary>
		private bool m_boValue;

		/// <summary>
		/// Boolean Value.
		/// </summary>
		public bool Value
		{
			get
			{
				// Throwing keeps an unset wrapper apart from a real false.
				if (!m_boHasValue)
				{
					throw new System.Exception("Object has no value");
				}

				return m_boValue;
			}

			set
			{
				m_boHasValue = true;
				m_boValue = value;
			}
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="NullableBool"/> class.
		/// </summary>
		public NullableBool()
		{
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="NullableBool"/> class.
		/// </summary>
		/// <param name="boValue">The value of the nullable.</param>
		public NullableBool(bool boValue)
		{
			this.Value = boValue;
		}
	}
}
