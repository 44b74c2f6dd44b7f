/*
 * Scrolls a label's text sideways: a Windows Forms timer started in the constructor shifts a
 * stored horizontal offset on each tick and forces a repaint, and painting translates the graphics
 * by that offset before the normal label drawing.
 */
namespace App
{
	using System;
	using System.Windows.Forms;

	public sealed class MarqueeLabel : Label
	{
		private int currentPosition;
		private Timer timer;

		public MarqueeLabel()
		{
			DoubleBuffered = ConstantTable.GetInt32(1620) != 0;
			Timer = new Timer();
			Timer.Interval = ConstantTable.GetInt32(1624);
			Timer.Tick += new EventHandler(OnTimerTick);
			Timer.Start();
		}

		private int CurrentPosition
		{
			get
			{
				return currentPosition;
			}

			set
			{
				currentPosition = value;
			}
		}

		private Timer Timer
		{
			get
			{
				return timer;
			}

			set
			{
				timer = value;
			}
		}

		/// <summary>
		/// The wrap only happens once the offset is strictly past Width; with Width 100, an offset
		/// of 101 becomes -100, one full width left of the control.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			if (CurrentPosition > Width)
			{
				CurrentPosition = -Width;
			}
			else
			{
				CurrentPosition = CurrentPosition + ConstantTable.GetInt32(1612);
			}

			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The base drawing is shifted by the translation set here.
			e.Graphics.TranslateTransform(CurrentPosition, ConstantTable.GetSingle(1616));
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Timer != null)
				{
					Timer.Dispose();
				}
			}

			// Cleared on both paths so a later tick or dispose cannot reach the old timer.
			Timer = null;
			base.Dispose(disposing);
		}
	}
}
