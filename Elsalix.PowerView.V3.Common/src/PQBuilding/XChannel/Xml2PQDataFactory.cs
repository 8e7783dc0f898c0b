/*
 * Chooses and constructs the builder for one record type. The constructor fills a table that maps
 * each record type to a factory delegate. Create looks up the stored type and invokes its
 * delegate, so each call yields a new builder, and a type with no entry throws
 * NotImplementedException. All builders receive the XML path, and most also share the file-version
 * normalizer. Only the general-record builder gets the progress callbacks and the temporary
 * directory.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.FileType;
using Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    using System.Diagnostics.CodeAnalysis;

    public class Xml2PQDataFactory
    {
        /// <summary>
        /// One normalizer instance is shared by the builders that take one, directly or through
        /// FileTypeEnumProvider.
        /// </summary>
        private readonly IFileVersionNormalizer _fileVersionNormalizer = new FileVersionNormalizer();
        private readonly RecordType _recordType;
        private readonly string _xmlPath;
        private readonly ProgressCallbacksParams _callbacksParams;
        private readonly string _tmpDir;
        [SuppressMessage("ReSharper", "StringLiteralTypo")]
        private readonly Dictionary<RecordType, Func<IPQBuilder>> _builderDict;

        public Xml2PQDataFactory(
            RecordType recordType,
            string xmlPath,
            ProgressCallbacksParams callbacksParams,
            string tmpDir)
        {
            _recordType = recordType;
            _xmlPath = xmlPath;
            _callbacksParams = callbacksParams;
            _tmpDir = tmpDir;
            // The delegates defer construction until Create, so filling this table creates no
            // builder.
            _builderDict = new Dictionary<RecordType, Func<IPQBuilder>>
            {
                {RecordType.Snapshot,  () => new SnapshotRecordBuilder(_fileVersionNormalizer, _xmlPath) },
                {RecordType.General,   () => new ComplexGeneralRecordPQBuilder(_fileVersionNormalizer, _xmlPath, _callbacksParams, _tmpDir) },
                {RecordType.WaveForm,  () => new WaveformBuilderFactory(_fileVersionNormalizer, _xmlPath) },
                {RecordType.Transients,() => new TransientBuilderFactory(_xmlPath, new FileTypeEnumProvider(_fileVersionNormalizer)) },
                {RecordType.InrushXt,  CreateInrushBuilder },
                {RecordType.Emeter,    () => new EmeterBuilder(_xmlPath) }
            };
        }

        public IPQBuilder Create()
        {
            if (_builderDict.TryGetValue(_recordType, out var builder))
            {
                return builder();
            }
            // For example, a record type that has no entry in the table reaches this throw, and
            // its name appears in the message.
            throw new NotImplementedException($"No builder implemented for record type: {_recordType}");
        }

        private IPQBuilder CreateInrushBuilder()
        {
            // Uses an expression tree to build a constructor delegate for
            // PQDataSingleInrushGeneralRecordBuilder from the listed parameter types, then hands
            // it to InrushBuilder. The type array must list that constructor's parameters in
            // order. This runs again on every Create for InrushXt.
            var dataSingleInrushGeneralRecordBuilderCtor = ExpressionTreeConstructorHelper.CreateConstructor(
                typeof(PQDataSingleInrushGeneralRecordBuilder),
                new[] { typeof(ulong), typeof(ProjectUIF_PARAMS), typeof(string), typeof(int), typeof(int),typeof(PowerMasterClampDataBuilder) });

            return new InrushBuilder( dataSingleInrushGeneralRecordBuilderCtor, _xmlPath);
        }
    }
}
