/*
 * Holds a titled set of images plus descriptive metadata as public mutable fields; the constructor
 * fills defaults, and Frames starts as an array of nulls sized to ImageDownloader.ImageCount for
 * callers to fill.
 */
namespace App
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public sealed class FrameSequence
	{
		public string Title;

		public Image[] Frames;

		public string Source;

		public ClientConfig Kind;

		public string Author;

		public DateTime CreatedAt;

		public string Description;

		public string Category;

		public string Label;

		public string Tag;

		public int Width;

		public int Height;

		public DateTime ExpiresAt;

		public DateTime UpdatedAt;

		public FrameSequence()
		{
			CreatedAt = DateTime.Now;
			Width = ConstantTable.GetInt32(1628);
			Height = ConstantTable.GetInt32(1632);
			// DateTime(long) reads the table value as ticks, so ExpiresAt is that many
			// 100-nanosecond intervals after midnight, 1 January 0001.
			ExpiresAt = new DateTime((long)ConstantTable.GetInt32(1636));
			Tag = "";
			Frames = new Image[ImageDownloader.ImageCount];
		}
	}
}
