/*
 * Keeps an ordered list of post-processing steps and runs each one on a single record in the order
 * it was added. The untyped list casts every entry back to IPostProcessing when ExecuteAll runs.
 */
using Elsalix.PowerView.PQ;
using System.Collections;

namespace Elsalix.PowerView.Instrument
{
    public class PostProcessActions
    {
        private ArrayList PostProcessList;

        public PostProcessActions()
        {
            PostProcessList = new ArrayList();
        }

        public void Add(IPostProcessing postProcessAction)
        {
            PostProcessList.Add(postProcessAction);
        }

        public void ExecuteAll(PQDataSingleRecord pqDataSingleRecord)
        {
            foreach (IPostProcessing postProcessAction in PostProcessList)
            {
                postProcessAction.Process(pqDataSingleRecord);
            }
        }
    }
}
