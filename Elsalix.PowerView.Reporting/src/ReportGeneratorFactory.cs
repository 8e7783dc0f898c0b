namespace Elsalix.PowerView.Reporting {

    using System;

    using Elsalix.PowerView.PQ;

    /// <summary>
    /// Used for getting <see cref="IReportGenerator"/> objects for quality standards.
    /// </summary>
    public static class ReportGeneratorFactory {

        /// <summary>
        /// Creates the correct instance of <see cref="IReportGenerator"/>, according to given quality standard.
        /// </summary>
        /// <param name="standard">The standard.</param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public static IReportGenerator GetReportGenerator(PQStandard standard) {
            // Only EN 50160 and GOST R 54149-2010 have report generators; each call returns a new
            // instance.
            switch (standard) {
                case PQStandard.EN50160:
                    return new EN50160.En50160ReportGenerator();

                case PQStandard.GOST_R54149_2010:
                    return new GostR54149ReportGenerator();

                default:
                    // Any other standard fails here at once instead of producing an empty report.
                    throw new NotImplementedException("Reporting not implemented for standard '{0}'".FormatWith(standard));
            }
        }
    }
}
