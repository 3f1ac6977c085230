/*
 * Records a mouse gesture as a list of diagonal directions. StartGesture sets the anchor and
 * starts a UI timer that samples the cursor every 15 ms. Each sample that has moved at least 20 px
 * from the anchor in x or y adds a direction and becomes the new anchor. FinishGesture stops the
 * timer, takes one last sample and returns a copy of the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LANLALOR.Utility
{
	/// <summary>
	/// マウスジェスチャの方向（斜め4方向）
	/// </summary>
	public enum MouseDirectType
	{
		/// <summary>左上</summary>
		UL,
		/// <summary>右上</summary>
		UR,
		/// <summary>左下</summary>
		BL,
		/// <summary>右下</summary>
		BR
	}

	/// <summary>
	/// マウスジェスチャクラス。カーソル位置を追い、ストロークの方向を記録する。
	/// </summary>
	public class MouseGesture : IDisposable
	{
		/// <summary>ストロークとみなす移動量（ピクセル）</summary>
		private const int STROKE_LENGTH = 20;
		/// <summary>カーソル位置の監視間隔（ミリ秒）</summary>
		private const int POLL_INTERVAL = 15;

		private Timer _timer = new Timer();
		private Point _anchor;
		private ArrayList _directions = new ArrayList();

		public MouseGesture()
		{
			_timer.Interval = POLL_INTERVAL;
			_timer.Tick += new EventHandler(Timer_Tick);
		}

		/// <summary>
		/// ジェスチャの記録を開始する
		/// </summary>
		public void StartGesture()
		{
			_directions.Clear();
			_anchor = Cursor.Position;
			_timer.Start();
		}

		/// <summary>
		/// ジェスチャの記録を終了し、方向の一覧を返す（動いていなければ空）
		/// </summary>
		/// <returns>MouseDirectType の一覧</returns>
		public IList FinishGesture()
		{
			_timer.Stop();
			AddPoint(Cursor.Position);
			// Returns a clone so that a later StartGesture, which clears the list, does not change
			// what the caller holds.
			return (IList)_directions.Clone();
		}

		public void Dispose()
		{
			_timer.Dispose();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			AddPoint(Cursor.Position);
		}

		/// <summary>
		/// 前の起点から十分に動いていれば方向を記録する（同じ方向の連続は一つにまとめる）
		/// </summary>
		private void AddPoint(Point point)
		{
			int dx = point.X - _anchor.X;
			int dy = point.Y - _anchor.Y;
			if (Math.Abs(dx) < STROKE_LENGTH && Math.Abs(dy) < STROKE_LENGTH)
			{
				return;
			}
			// Screen y grows downward, so dy < 0 means up, and a purely horizontal stroke (dy 0)
			// counts as down. For example, anchor (100,100) and cursor (130,95) give dx 30 and dy
			// -5, so UR.
			MouseDirectType direction;
			if (dy < 0)
			{
				direction = dx < 0 ? MouseDirectType.UL : MouseDirectType.UR;
			}
			else
			{
				direction = dx < 0 ? MouseDirectType.BL : MouseDirectType.BR;
			}
			if (_directions.Count == 0 || (MouseDirectType)_directions[_directions.Count - 1] != direction)
			{
				_directions.Add(direction);
			}
			_anchor = point;
		}
	}
}
