/*
 * Maps a sequence state to its phase order text: 1 gives "1 2 3", 2 gives "3 2 1", and any other
 * value gives an empty string.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class SequnceText
    {
        private readonly int _seqNo;

        public SequnceText(int seqNo)
        {
            this._seqNo = seqNo;
        }

        public string GetText()
        {
            string seqText = "";
            if (_seqNo == 1)
            {
                seqText = "1 2 3";
            }
            else if (_seqNo == 2)
            {
                seqText = "3 2 1";
            }
            return seqText;
        }
    }
}
