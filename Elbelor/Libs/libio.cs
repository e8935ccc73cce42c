namespace Elbelor.Libs
{
	/// <summary>libole の基底クラス</summary>
	public class libio
	{
	}
}
