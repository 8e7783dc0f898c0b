/*
 * Gives a decimal voltage ratio for the parameters passed to SetDataSource, with changes published
 * through an observable.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IChangeVoltageRatio
    {
        void SetDataSource(ProjectUIF_PARAMS parameters);
        decimal GetRatio();

        IObservable<object> VoltageRatioChanged { get; }
    }
}
