using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.PQ;
using System.Linq;
using Xunit;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// The record analyzer keeps its views' properties in the shown snapshot.
    /// </summary>
    public class ViewSnapshotManagerTests
    {
        [Fact]
        public void View_properties_live_in_the_active_snapshot_and_follow_a_switch()
        {
            var manager = new ViewSnapshotManager(new ViewSnapshot("first"));
            var property = manager.GetViewProperty<SelectedWindowSnapshot>("Trend", "Window");

            Assert.Same(property, manager.GetViewProperty<SelectedWindowSnapshot>("Trend", "Window"));
            Assert.Same(property, manager.ActiveSnapshot.Views.Single(v => v.Name == "Trend").Properties.Single());

            var saved = new ViewSnapshot("second");
            bool switched = false;
            manager.ActiveSnapshotChanged += (s, e) => switched = true;
            manager.SetActiveSnapshot(saved);

            Assert.True(switched);
            Assert.NotSame(property, manager.GetViewProperty<SelectedWindowSnapshot>("Trend", "Window"));
            Assert.Single(saved.Views);
        }
    }
}
