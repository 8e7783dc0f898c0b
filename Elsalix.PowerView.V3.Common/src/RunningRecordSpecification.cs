/*
 * Decides whether a record name marks a running record. The nested specifications each accept one
 * exact, case-sensitive code ("REC", "LIM" or "EME"). IsSatisfiedBy chains them with Or, so any
 * one code is enough, and lowercase "rec" or padded " REC" are rejected. FileEntry and
 * RunningRecordChecker use this test.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common
{
    public class RunningRecordSpecification : Specification.Framework.ISpecification<string>
    {
        public bool IsSatisfiedBy(string entity)
        {
            // The three nested specifications are built again on every call and keep no state
            // between calls.
            return new RunningGeneralRecordSpecification()
                .Or(new LimitGeneralRunningRecordSpecification())
                .Or(new EmeterRunningRecordSpecification())
                .IsSatisfiedBy(entity);
        }

        private class RunningGeneralRecordSpecification : Specification.Framework.ISpecification<string>
        {
            public bool IsSatisfiedBy(string entity)
            {
                return entity == "REC";
            }
        }

        private class LimitGeneralRunningRecordSpecification : Specification.Framework.ISpecification<string>
        {
            public bool IsSatisfiedBy(string entity)
            {
                return entity == "LIM";
            }
        }
        private class EmeterRunningRecordSpecification : Specification.Framework.ISpecification<string>
        {
            public bool IsSatisfiedBy(string entity)
            {
                return entity == "EME";
            }
        }
    }
}
