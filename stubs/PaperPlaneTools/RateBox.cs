// Stand-in for PaperPlaneTools' RateBox asset, the "rate this game" prompt. There is no app store to rate the
// game in here, so the prompt is never shown; the custom counter its conditions read is kept.
namespace PaperPlaneTools
{
    public class RateBox
    {
        private static RateBox _instance;
        private int _customCounter;

        public static RateBox Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RateBox();
                }
                return _instance;
            }
        }

        public void Show()
        {
        }

        public void IncrementCustomCounter(int by = 1)
        {
            _customCounter += by;
        }
    }
}
