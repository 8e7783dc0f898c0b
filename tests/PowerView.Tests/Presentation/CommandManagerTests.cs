using Elsalix.PowerView.Presentation.Commands;
using Xunit;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// Undo and redo of edits through the command manager, as the record info panel renames a record.
    /// </summary>
    public class CommandManagerTests
    {
        public class Record
        {
            public string Name { get; set; }
        }

        [Fact]
        public void RenameIsUndoneAndRedone()
        {
            var record = new Record { Name = "old" };
            var manager = new CommandManager();
            int changes = 0;
            manager.CommandStackChanged += (s, e) => changes++;

            manager.Execute(new PropertyChangeCommand(record, "Name", "Rename", "new"));
            Assert.Equal("new", record.Name);
            Assert.Equal("Rename", manager.UndoCommandName);

            manager.Undo();
            Assert.Equal("old", record.Name);
            Assert.True(manager.CanRedo);

            manager.Redo();
            Assert.Equal("new", record.Name);
            Assert.False(manager.CanRedo);
            Assert.Equal(3, changes);

            // Built before the caller sets the property, the command only records the change.
            var recorded = new PropertyChangeCommand(record, "Name", "Rename");
            record.Name = "newer";
            manager.Execute(recorded);
            manager.Undo();
            Assert.Equal("new", record.Name);
            manager.Redo();
            Assert.Equal("newer", record.Name);
        }

        [Fact]
        public void ACommandThatChangesNothingStaysOffTheStackAndANewCommandDropsTheRedo()
        {
            var record = new Record { Name = "a" };
            var manager = new CommandManager();

            manager.Execute(new PropertyChangeCommand(record, "Name", "Same", "a"));
            Assert.False(manager.CanUndo);

            manager.Execute(new PropertyChangeCommand(record, "Name", "First", "b"));
            manager.Undo();
            manager.Execute(new PropertyChangeCommand(record, "Name", "Second", "c"));
            Assert.False(manager.CanRedo);
            Assert.Equal("Second", manager.UndoCommandName);
        }
    }
}
