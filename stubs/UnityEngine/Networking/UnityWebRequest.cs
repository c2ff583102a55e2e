// Stand-in for UnityEngine.Networking.UnityWebRequest. There is no network here: a request is done one frame
// after it is made, having downloaded nothing.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		readonly int _frame;

		public UnityWebRequest(string url)
		{
			_frame = Engine.FrameCount;
		}

		public bool isDone
		{
			get { return Engine.FrameCount > _frame; }
		}

		public ulong downloadedBytes
		{
			get { return 0; }
		}
	}
}
