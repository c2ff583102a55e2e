// Stand-in for UnityEngine.Networking.UnityWebRequest. There is no network here: a request is done as soon as it
// is sent, having downloaded nothing.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		public static UnityWebRequest Get(string url)
		{
			return new UnityWebRequest();
		}

		public AsyncOperation SendWebRequest()
		{
			isDone = true;
			return new AsyncOperation { isDone = true, progress = 1 };
		}

		public bool isDone { get; private set; }

		public ulong downloadedBytes
		{
			get { return 0; }
		}
	}
}
