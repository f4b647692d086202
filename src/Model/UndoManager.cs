using BlockEditor2.ViewModel;
using System.Collections.Generic;

namespace BlockEditor2.Model
{
    /// <summary>
    /// Undo and redo history. Every edit calls Do before it writes, which keeps a snapshot of the
    /// whole program (a Command) to go back to.
    /// </summary>
    class UndoManager
    {
        public static UndoManager Instance { get; } = new UndoManager();

        private readonly Stack<Command> undoHistory = new Stack<Command>();
        private readonly Stack<Command> redoHistory = new Stack<Command>();
        private BlockEditorWindowVm vm;

        private UndoManager()
        {
        }

        public void Initialize()
        {
            undoHistory.Clear();
            redoHistory.Clear();
        }

        public void SetVm(BlockEditorWindowVm vm)
        {
            this.vm = vm;
        }

        public void Do(BlockItem item)
        {
            Push(new Command(BlockEditorManager.Instance.Params, item, null));
        }

        public void Do(ParameterItem item)
        {
            Push(new Command(BlockEditorManager.Instance.Params, null, item));
        }

        public void Undo()
        {
            Move(undoHistory, redoHistory);
        }

        public void Redo()
        {
            Move(redoHistory, undoHistory);
        }

        public bool IsEnabledUndo()
        {
            return undoHistory.Count > 0;
        }

        public bool IsEnabledRedo()
        {
            return redoHistory.Count > 0;
        }

        /// <summary>
        /// A new edit makes the redo history meaningless, so it is dropped.
        /// </summary>
        private void Push(Command command)
        {
            undoHistory.Push(command);
            redoHistory.Clear();
            Edited();
        }

        /// <summary>
        /// The current state goes to the other history, then the program reverts to the snapshot
        /// and the window shows it with the snapshot's block selected.
        /// </summary>
        private void Move(Stack<Command> from, Stack<Command> to)
        {
            var p = BlockEditorManager.Instance.Params;
            var command = from.Pop();
            to.Push(new Command(p, command.BlockItem, command.ParameterItem));
            command.Revert(p);
            Edited();

            vm.UpdateBlocks();
            vm.UpdateParameters();
            vm.SelectedBlockItem = command.BlockItem ?? vm.SelectedBlockItem;
        }

        /// <summary>
        /// The program now differs from the file and from the drive.
        /// </summary>
        private void Edited()
        {
            BlockEditorManager.Instance.IsEdited = true;
            BlockEditorManager.Instance.AmpRAMSync = BlockEditorManager.SyncState.NotSync;
            vm?.UpdateButtonEnabled();
        }
    }
}
