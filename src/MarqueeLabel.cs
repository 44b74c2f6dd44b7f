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
			EmptyHolder33.Invoke(this, ConstantTable.GetInt32(1620) != 0);
			EmptyHolder35.Invoke(this, new Timer());
			InstanceHolder009.Call(SingletonHolder011.Invoke(this), ConstantTable.GetInt32(1624));
			SingletonHolder020.Call(SingletonHolder011.Invoke(this), new EventHandler(OnTimerTick));
			SingletonHolder091.Call(SingletonHolder011.Invoke(this));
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
		/// Past the bound, the position restarts at the negated bound so the caption re-enters from
		/// the far side: with a bound of 100, a position of 101 becomes -100.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			if (InstanceHolder004.Invoke(this) > SingletonHolder131.Invoke(this))
			{
				SingletonHolder001.Invoke(this, -SingletonHolder131.Invoke(this));
			}
			else
			{
				SingletonHolder001.Invoke(this, InstanceHolder004.Invoke(this) + ConstantTable.GetInt32(1612));
			}

			InstanceHolder027.Invoke(this);
		}

		/// <summary>
		/// The offset is set before the base paint runs, so the caption is drawn with it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			EmptyHolder62.Call(InstanceHolder0052.Call(e), InstanceHolder004.Invoke(this), ConstantTable.GetSingle(1616));
			SingletonHolder138.Invoke(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			// Managed objects are released only on explicit disposal, not from a finalizer.
			if (disposing)
			{
				if (SingletonHolder011.Invoke(this) != null)
				{
					SingletonHolder096.Call(SingletonHolder011.Invoke(this));
				}
			}

			EmptyHolder35.Invoke(this, null);
		}
	}
}
