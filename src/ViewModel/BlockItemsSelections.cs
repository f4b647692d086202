/*
 * Keeps one shared list of block labels for display. The constructor seeds it with bare indices up
 * to BlockCount, and UpdateBlocks rebuilds it as "index : type" from Params.Blocks. NextBlocks
 * builds one label for the position after a given index.
 */
using BlockEditor2.Model;
using System.Collections.Generic;
using System.Windows;


namespace BlockEditor2.ViewModel
{
    public class BlockItemsSelections
    {
        public static BlockItemsSelections Instance { get; } = new BlockItemsSelections();
        public List<string> Blocks { get; private set; } = new List<string>();
        /// <summary>
        /// The singleton is built on first use of Instance, so BlockCount is read then and labels
        /// start as plain numbers such as "0", "1", "2".
        /// </summary>
        private BlockItemsSelections()
        {
            for (int i = 0; i < BlockEditorManager.Instance.BlockCount; i++)
            {
                Blocks.Add("" + i);
            }
        }

        public void UpdateBlocks()
        {
            // Clearing first makes this a rebuild rather than an append, and the counter restarts
            // at zero, so the third block becomes "2 : " plus its type string.
            Blocks.Clear();
            var blocks = BlockEditorManager.Instance.Params.Blocks;
            int i = 0;
            foreach (var b in blocks)
            {
                var blockItem = new BlockItem(b);
                Blocks.Add("" + i + " : " + blockItem.TypeString);
                i++;
            }
        }

        public string NextBlocks(int now)
        {
            // With BlockCount 5, now 4 gives "End", while now 2 gives "3 : [" plus the type string
            // of blocks[2] plus "]".
            if (now == BlockEditorManager.Instance.BlockCount - 1)
            {
                return "End";
            }
            else
            {
                var blocks = BlockEditorManager.Instance.Params.Blocks;
                BlockItem blockItem = new BlockItem(blocks[now]);
                return "" + (now + 1) + " : " + "[" + blockItem.TypeString + "]";
            }
        }
    }

}
