namespace WeltaTia.Common
{
	/// <summary>
	/// Base of the nullable value wrappers. A wrapper counts as set once its Value has been
	/// assigned, and callers check HasValue before reading Value.
	/// </summary>
	public abstract class Nullable
	{
		protected bool m_boHasValue;

		public bool HasValue
		{
			get { return m_boHasValue; }
		}
	}
}
