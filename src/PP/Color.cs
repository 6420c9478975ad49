namespace PP {
	/// <summary>
	/// An engine-free colour, channels from 0 to 1.
	/// </summary>
	public class Color {
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}
}
