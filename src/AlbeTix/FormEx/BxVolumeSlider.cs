/*
 * Routes user input on the track bar and the mute button into the shared volume and mute state,
 * refreshing the value label and the button bitmap before raising VolumeChanged or MuteChanged.
 * The mute button changes state only through CheckMute_Click, because its AutoCheck is off.
 */
namespace AlbeTix.FormEx
{
	using System;
	using System.Windows.Forms;

	public partial class BxVolumeSlider : UserControl
	{
		// Events
		[field: NonSerialized]
		public event EventHandler VolumeChanged;

		[field: NonSerialized]
		public event EventHandler MuteChanged;


		private void TrackBar_Scroll(object sender, EventArgs e)
		{
			// Reaching Minimum mutes and moving away unmutes, because the Muted setter forces true
			// whenever Volume equals Minimum.
			Muted = (TrackBar.Value == TrackBar.Minimum);
			OnValueChanged ();
		}

		private void TrackBar_ValueChanged(object sender, EventArgs e)
		{
			OnValueChanged ();
		}

		private void TrackBar_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// Suppressed so that Space toggles mute without also reaching the track bar.
				e.SuppressKeyPress = true;
				CheckMute_Click (null, null);
			}
		}

		protected virtual void OnValueChanged()
		{
			m_labelValue.Text = TrackBar.Value.ToString ();
			UpdateBitmap ();

			VolumeChanged?.Invoke (this, new EventArgs ());
		}

		private void CheckMute_Click(object sender, EventArgs e)
		{
			// Only toogle if the volume is not at its lowest position.
			if (Volume != Minimum)
			{
				CheckMute.Checked = !CheckMute.Checked;
			}
		}

		private void CheckMute_CheckedChanged (object sender, EventArgs e)
		{
			OnMuteChanged ();
		}

		protected virtual void OnMuteChanged()
		{
			UpdateBitmap ();

			MuteChanged?.Invoke (this, new EventArgs ());
		}
	}
}
