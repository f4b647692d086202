/*
 * Offers twenty UI commands. Each one turns the currently held block item into one specific block
 * function type. UpdateBlockItem must run first to supply the item. Each Exec method then hands
 * the item to UndoManager, calls ClearAs with its own type, asks BlockItemsSelections to refresh
 * its blocks and finally raises UpdateBlockType. A command can run only when the supported-block
 * list for BlockEditorManager's current BlockVersion contains its type. The only state the
 * commands share is the currentItem field, which all twenty Exec methods read and only
 * UpdateBlockItem writes.
 */
using BlockEditor2.Common;
using BlockEditor2.Model;
using System;
using System.Linq;

namespace BlockEditor2.ViewModel.Pages
{
    /// <summary>
    /// Page view model built on PageVMBase. Every command pair below follows one pattern and
    /// differs only in the BlockFunctionTypes member it uses. Adding a type therefore needs four
    /// things kept in step: a property, a constructor line, an Exec method and a CanExecute method.
    /// </summary>
    public class BlockSettingEmpty : PageVMBase
    {
        /// <summary>
        /// Raised last in every Exec method, after the item has been converted and the selection
        /// list refreshed, so handlers run against the new type. It carries no arguments, so
        /// handlers must read the changed state from elsewhere. It starts as null, meaning no
        /// subscribers.
        /// </summary>
        public event Action UpdateBlockType = null;
        /// <summary>
        /// The item every command acts on. It stays null until UpdateBlockItem is called. Each Exec
        /// method calls ClearAs on it without a null test, so running an Exec method before
        /// UpdateBlockItem throws NullReferenceException at that call.
        /// </summary>
        private BlockItem currentItem = null;

        /// <summary>
        /// Commands for types 01h through 0Ah. The private setters mean only this class assigns
        /// them, and only the constructor does so, so bindings see one fixed command instance per
        /// property for the view model's lifetime.
        /// </summary>
        public BlockEditor2.Common.DelegateCommand Select01hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select02hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select03hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select04hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select05hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select06hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select07hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select08hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select09hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select0AhCommand { get; private set; }

        /// <summary>
        /// Commands for types 60h through 62h, built the same way as the group above.
        /// </summary>
        public BlockEditor2.Common.DelegateCommand Select60hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select61hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select62hCommand { get; private set; }

        /// <summary>
        /// Commands for types 70h through 76h. Each one pairs with one Exec method and one
        /// CanExecute method further down.
        /// </summary>
        public BlockEditor2.Common.DelegateCommand Select70hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select71hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select72hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select73hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select74hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select75hCommand { get; private set; }
        public BlockEditor2.Common.DelegateCommand Select76hCommand { get; private set; }

        /// <summary>
        /// Wires each of the twenty command properties to its matching Exec and CanExecute methods.
        /// The pairing is written out by hand, so a mismatched line would make a command convert to
        /// one type while checking support for another. No item is assigned here, so currentItem
        /// stays null until UpdateBlockItem runs.
        /// </summary>
        public BlockSettingEmpty()
        {
            // The execute delegate and the can-execute delegate must name the same type suffix, as
            // they do on every line here.
            this.Select01hCommand = new BlockEditor2.Common.DelegateCommand(this.Select01hCommandExec, this.CanExecuteSelect01hCommand);
            this.Select02hCommand = new BlockEditor2.Common.DelegateCommand(this.Select02hCommandExec, this.CanExecuteSelect02hCommand);
            this.Select03hCommand = new BlockEditor2.Common.DelegateCommand(this.Select03hCommandExec, this.CanExecuteSelect03hCommand);
            this.Select04hCommand = new BlockEditor2.Common.DelegateCommand(this.Select04hCommandExec, this.CanExecuteSelect04hCommand);
            this.Select05hCommand = new BlockEditor2.Common.DelegateCommand(this.Select05hCommandExec, this.CanExecuteSelect05hCommand);
            this.Select06hCommand = new BlockEditor2.Common.DelegateCommand(this.Select06hCommandExec, this.CanExecuteSelect06hCommand);
            this.Select07hCommand = new BlockEditor2.Common.DelegateCommand(this.Select07hCommandExec, this.CanExecuteSelect07hCommand);
            this.Select08hCommand = new BlockEditor2.Common.DelegateCommand(this.Select08hCommandExec, this.CanExecuteSelect08hCommand);
            this.Select09hCommand = new BlockEditor2.Common.DelegateCommand(this.Select09hCommandExec, this.CanExecuteSelect09hCommand);
            this.Select0AhCommand = new BlockEditor2.Common.DelegateCommand(this.Select0AhCommandExec, this.CanExecuteSelect0AhCommand);
            this.Select60hCommand = new BlockEditor2.Common.DelegateCommand(this.Select60hCommandExec, this.CanExecuteSelect60hCommand);
            this.Select61hCommand = new BlockEditor2.Common.DelegateCommand(this.Select61hCommandExec, this.CanExecuteSelect61hCommand);
            this.Select62hCommand = new BlockEditor2.Common.DelegateCommand(this.Select62hCommandExec, this.CanExecuteSelect62hCommand);
            this.Select70hCommand = new BlockEditor2.Common.DelegateCommand(this.Select70hCommandExec, this.CanExecuteSelect70hCommand);
            this.Select71hCommand = new BlockEditor2.Common.DelegateCommand(this.Select71hCommandExec, this.CanExecuteSelect71hCommand);
            this.Select72hCommand = new BlockEditor2.Common.DelegateCommand(this.Select72hCommandExec, this.CanExecuteSelect72hCommand);
            this.Select73hCommand = new BlockEditor2.Common.DelegateCommand(this.Select73hCommandExec, this.CanExecuteSelect73hCommand);
            this.Select74hCommand = new BlockEditor2.Common.DelegateCommand(this.Select74hCommandExec, this.CanExecuteSelect74hCommand);
            this.Select75hCommand = new BlockEditor2.Common.DelegateCommand(this.Select75hCommandExec, this.CanExecuteSelect75hCommand);
            this.Select76hCommand = new BlockEditor2.Common.DelegateCommand(this.Select76hCommandExec, this.CanExecuteSelect76hCommand);
        }

        /// <summary>
        /// Overrides the PageVMBase hook with an empty body, so a parameter change does nothing on
        /// this page. The CanExecute methods read BlockVersion again on every call, so none of them
        /// holds a cached version.
        /// </summary>
        public override void ParameterChanged()
        {
        }

        /// <summary>
        /// Converts the current item to Block01h. The steps run in a fixed order: undo
        /// registration, conversion, selection refresh, then the event. UndoManager therefore
        /// receives the item before ClearAs alters it, and subscribers hear about the change only
        /// after the selection refresh has run.
        /// </summary>
        public void Select01hCommandExec()
        {
            // Must come before ClearAs. If the two lines were swapped, UndoManager would receive
            // the item only after it had already been converted.
            UndoManager.Instance.Do(this.currentItem);
            // The target type passed to ClearAs is the only thing that differs among the twenty
            // Exec methods.
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block01h);
            // Runs after ClearAs, so the refresh works from the converted item rather than the old
            // one.
            BlockItemsSelections.Instance.UpdateBlocks();
            // The null test skips the raise when no handler is attached. Invoking a null delegate
            // would throw NullReferenceException.
            if(this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Enables the 01h command only when the current block version's supported list contains
        /// Block01h. For example, if that list holds Block01h and Block60h, this method returns
        /// true while CanExecuteSelect02hCommand returns false.
        /// </summary>
        public bool CanExecuteSelect01hCommand()
        {
            // The key test ensures the indexer below is reached only for a version that has an
            // entry in SupportedBlocks.
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                // BlockVersion is read from the same singleton twice, once for the key test and
                // once here.
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                // Any stops at the first element equal to Block01h. An empty list yields false,
                // which disables the command.
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block01h));
            }
            // A version with no SupportedBlocks entry disables this command. Every CanExecute
            // method falls back the same way, so all twenty commands are disabled together for
            // such a version.
            return false;
        }

        /// <summary>
        /// Same four steps as Select01hCommandExec, converting to Block02h instead, and it likewise
        /// needs UpdateBlockItem to have supplied an item first.
        /// </summary>
        public void Select02hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block02h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Same lookup as CanExecuteSelect01hCommand, tested against Block02h.
        /// </summary>
        public bool CanExecuteSelect02hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block02h));
            }
            return false;
        }

        /// <summary>
        /// Converts the current item to Block03h with the shared undo, convert, refresh and notify
        /// sequence.
        /// </summary>
        public void Select03hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block03h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// True only when Block03h appears in the list for the current version.
        /// </summary>
        public bool CanExecuteSelect03hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block03h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block04h. The UndoManager call again comes before ClearAs, keeping the order
        /// described for 01h.
        /// </summary>
        public void Select04hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block04h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block04h support check. It returns false both for a version without an entry and for a
        /// list without this type.
        /// </summary>
        public bool CanExecuteSelect04hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block04h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block05h. The selection refresh follows the conversion, and the event is
        /// raised last.
        /// </summary>
        public void Select05hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block05h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block05h support check, using the same two-step lookup as the others.
        /// </summary>
        public bool CanExecuteSelect05hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block05h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block06h through the shared sequence.
        /// </summary>
        public void Select06hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block06h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Enables the 06h command only if the current version's list contains Block06h.
        /// </summary>
        public bool CanExecuteSelect06hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block06h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block07h through the shared sequence.
        /// </summary>
        public void Select07hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block07h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block07h support check. An empty list for the version disables it.
        /// </summary>
        public bool CanExecuteSelect07hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block07h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block08h through the shared sequence.
        /// </summary>
        public void Select08hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block08h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block08h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect08hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block08h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block09h through the shared sequence.
        /// </summary>
        public void Select09hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block09h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block09h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect09hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block09h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block0Ah, the last type in the first group. The suffix is part of the member
        /// name only; nothing here computes with it.
        /// </summary>
        public void Select0AhCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block0Ah);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block0Ah support check. Like every other check here, it compares enum members by
        /// equality.
        /// </summary>
        public bool CanExecuteSelect0AhCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block0Ah));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block60h, the first type of the second group, using the same sequence as the
        /// first group.
        /// </summary>
        public void Select60hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block60h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block60h support check. In the earlier example list of Block01h and Block60h, this
        /// returns true.
        /// </summary>
        public bool CanExecuteSelect60hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block60h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block61h through the shared sequence.
        /// </summary>
        public void Select61hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block61h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block61h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect61hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block61h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block62h, the last of the second group.
        /// </summary>
        public void Select62hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block62h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block62h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect62hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block62h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block70h, the first type of the third group, through the shared sequence.
        /// </summary>
        public void Select70hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block70h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block70h support check. A version without an entry leaves it disabled.
        /// </summary>
        public bool CanExecuteSelect70hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block70h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block71h through the shared sequence.
        /// </summary>
        public void Select71hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block71h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block71h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect71hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block71h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block72h through the shared sequence.
        /// </summary>
        public void Select72hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block72h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block72h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect72hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block72h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block73h through the shared sequence.
        /// </summary>
        public void Select73hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block73h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block73h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect73hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block73h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block74h through the shared sequence.
        /// </summary>
        public void Select74hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block74h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block74h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect74hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block74h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block75h through the shared sequence.
        /// </summary>
        public void Select75hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block75h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block75h support check against the current version's list.
        /// </summary>
        public bool CanExecuteSelect75hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block75h));
            }
            return false;
        }

        /// <summary>
        /// Converts to Block76h, the last of the twenty commands, through the shared sequence.
        /// </summary>
        public void Select76hCommandExec()
        {
            UndoManager.Instance.Do(this.currentItem);
            this.currentItem.ClearAs(BlockItem.BlockFunctionTypes.Block76h);
            BlockItemsSelections.Instance.UpdateBlocks();
            if (this.UpdateBlockType != null)
            {
                UpdateBlockType();
            }
        }

        /// <summary>
        /// Block76h support check, the last of the twenty identical lookups.
        /// </summary>
        public bool CanExecuteSelect76hCommand()
        {
            if (BlockItem.SupportedBlocks.ContainsKey(BlockEditorManager.Instance.BlockVersion))
            {
                var blocks = BlockItem.SupportedBlocks[BlockEditorManager.Instance.BlockVersion];
                return (blocks.Any(b => b == BlockItem.BlockFunctionTypes.Block76h));
            }
            return false;
        }

        /// <summary>
        /// The only writer of currentItem. It stores the item that later Exec calls will convert,
        /// then raises change notifications for the page. It accepts null without complaint, but an
        /// Exec method run after that would fail at ClearAs.
        /// </summary>
        public void UpdateBlockItem(BlockItem selected)
        {
            // Assigned before the notification, so any handler that reads page state during
            // RaiseAllPropertyChanged already sees the new item.
            this.currentItem = selected;
            // Notifies bindings through the PageVMBase helper instead of raising each property
            // separately.
            this.RaiseAllPropertyChanged();
        }
    }
}
