public partial class bord
{
	/// <summary>
	/// Both fields start unset: cam as null and type as 0.
	/// </summary>
	public UnityEngine.Camera cam;
	public int type;
}
