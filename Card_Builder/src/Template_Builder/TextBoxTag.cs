namespace Card_Builder.Template_Builder
{
	/// <summary>
	/// Kept in a numeric text box's Tag: the last accepted text and the range a new value is
	/// clamped to.
	/// </summary>
	public class TextBoxTag
	{
		public string LastValidValue { get; set; }
		public float MinValue { get; private set; }
		public float MaxValue { get; private set; }

		public TextBoxTag(string LastValidValue, float MinValue, float MaxValue)
		{
			this.LastValidValue = LastValidValue;
			this.MinValue = MinValue;
			this.MaxValue = MaxValue;
		}
	}
}
