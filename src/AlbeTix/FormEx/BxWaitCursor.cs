namespace AlbeTix.FormEx
{
	using System;
	using System.Windows.Forms;
	/// <summary>
	/// Creates a temporary waiting cursor.
	/// Restores the previous cursor it disposed or destructed.
	/// </summary>
	public class BxWaitCursor : IDisposable
	{
		private bool disposed = false;
		private Cursor m_oldCursor;
		private Cursor m_curCursor;

		/// <param name="newCursor">
		/// The new cursor.
		/// The wait cursor will be used if null.
		/// </param>
		public BxWaitCursor(Cursor newCursor = null)
		{
			// Captured before the new cursor is set so Dispose can restore it.
			m_oldCursor = Cursor.Current;
			SetCursor(newCursor);
		}

		public void SetCursor(Cursor newCursor = null)
		{
			if (newCursor == null)
			{
				newCursor = Cursors.WaitCursor;
			}
			m_curCursor = newCursor;
			Cursor.Current = newCursor;
		}

		/// <summary>
		/// Reapplies the chosen cursor after other code has reset Cursor.Current.
		/// </summary>
		public void RefreshCursor()
		{
			Cursor.Current = m_curCursor;
		}

		#region IDisposable support

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Only an explicit Dispose restores the old cursor; the finalizer path just marks the
		/// object disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				Cursor.Current = m_oldCursor;
			}

			disposed = true;
		}

		~BxWaitCursor()
		{
			Dispose(false);
		}

		#endregion
	}
}
