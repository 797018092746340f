public partial class Propeller
{
	/// <summary>
	/// Starts at 0 until something assigns it.
	/// </summary>
	public float RotationSpeed;
}
