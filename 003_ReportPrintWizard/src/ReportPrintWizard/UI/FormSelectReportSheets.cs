/*
 * Shows a wizard step where the user checks report design files in a tree built from the folder
 * DesignDir and orders them in a numbered list. On Shown the tree is rebuilt from disk, each node
 * is tagged with a Descriptor, and the paths in PropSelected are checked again. Checking a node
 * cascades to its children and parents, then updateListViewDesigns adds or removes list rows to
 * match the checked files. Back and Next first call decisionDesignNo, which copies each row's
 * number onto its Descriptor so SortedDesigns follows the list order. canClose tells FormClosing
 * whether to run the cancel handling.
 */
using ReportETLConfigure.LIB;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ReportPrintWizard.UI
{
    /// <summary>
    /// Tag object for every tree node, folder or file: it holds the full path, whether the path is
    /// a design file, and the output number taken from the list view.
    /// </summary>
    internal class Descriptor
    {
        /// <summary>
        /// Compared with string.Equals, so the match is case-sensitive: a file ending in ".FRX" is
        /// neither listed by designNodes nor treated as a design file.
        /// </summary>
        public static string Extension
        {
            get
            {
                return ".frx";
            }
        }

        /// <summary>
        /// int.MinValue means no output number; initDesignNo resets it to that value, and
        /// setDesignNo or designChecked assign a row number.
        /// </summary>
        public int DesignOutNo
        {
            get;
            set;
        }

        public string Path
        {
            get;
            private set;
        }

        public bool IsDesignFile
        {
            get;
            private set;
        }

        /// <summary>
        /// IsDesignFile is true only for an existing file whose extension equals ".frx" exactly.
        /// Folders and missing paths stay false.
        /// </summary>
        public Descriptor( string path )
        {
            IsDesignFile = false;
            DesignOutNo = int.MinValue;
            Path = path;

            // A folder path skips both checks, so folder nodes keep IsDesignFile false and
            // selectedList never collects them.
            if ( Directory.Exists( Path ) == false )
            {
                if ( File.Exists( Path ) )
                {
                    if ( System.IO.Path.GetExtension( Path ).Equals( Extension ) )
                    {
                        IsDesignFile = true;
                    }
                }
            }
        }
    }

    public partial class FormSelectReportSheets : Form
    {
        public FormSelectReportSheets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Mirrors checkBoxAggregateDesign and is written back into the checkbox by
        /// aggregateDesignButtonEnabled whenever the checkbox is enabled.
        /// </summary>
        public bool AggregateDesign
        {
            get;
            set;
        }

        /// <summary>
        /// Root folder of the tree and also the prefix stripped from paths for list rows and
        /// prepended again when rows are mapped back to nodes.
        /// </summary>
        public string DesignDir
        {
            get;
            set;
        }

        /// <summary>
        /// Full paths to check again on Shown; an entry's position becomes that design's starting
        /// number.
        /// </summary>
        public List<string> PropSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Only Back and a valid Next set this to true, which lets those closes through without the
        /// cancel handling.
        /// </summary>
        private bool canClose
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt from the tree on every access, in tree order: within a folder its files come
        /// before its subfolders' files, because designNodes adds file nodes first.
        /// </summary>
        private List<Descriptor> Selected
        {
            get
            {
                List<Descriptor> selected = new List<Descriptor>();
                TreeNodeCollection tnc = treeViewFeature.Nodes;
                selectedList( tnc , ref selected );
                return selected;
            }
        }

        /// <summary>
        /// Full paths of the checked design files in tree order, not in output order.
        /// </summary>
        public List<string> SelectedDesigns
        {
            get
            {
                if ( Selected.Count.Equals( 0 ) )
                {
                    return new List<string>();
                }

                return Selected.Select( r => r.Path ).ToList();
            }
        }

        /// <summary>
        /// Paths sorted by DesignOutNo; for example, checked A with 2 and B with 0 gives [B, A].
        /// The numbers come from decisionDesignNo, which Back and Next call before closing.
        /// </summary>
        public List<string> SortedDesigns
        {
            get
            {
                if ( Selected.Count.Equals( 0 ) )
                {
                    return new List<string>();
                }

                Descriptor[] array = new Descriptor[Selected.Count];

                Selected.CopyTo( array );

                System.Array.Sort( array , ( r , s ) => r.DesignOutNo - s.DesignOutNo );

                return array.Select( r => r.Path ).ToList();
            }
        }

        /// <summary>
        /// True only while aggregation is enabled and checked, a row is selected, the list has more
        /// than one row, and the selected row is not the first.
        /// </summary>
        private bool CanDesignUp
        {
            get
            {
                bool canUp = false;
                if ( checkBoxAggregateDesign.Enabled && checkBoxAggregateDesign.Checked )
                {
                    if ( listViewDesigns.SelectedItems.Count > 0 )
                    {
                        int index = listViewDesigns.SelectedItems[0].Index;

                        if ( listViewDesigns.Items.Count.Equals( 1 ) )
                        {
                            canUp = false;
                        }
                        else
                        {
                            if ( index.Equals( 0 ) )
                            {
                                canUp = false;
                            }
                            else if ( index.Equals( listViewDesigns.Items.Count - 1 ) )
                            {
                                canUp = true;
                            }
                            else
                            {
                                canUp = true;
                            }
                        }
                    }
                    else
                    {
                        canUp = false;
                    }
                }
                else
                {
                    canUp = false;
                }

                return canUp;
            }
        }

        /// <summary>
        /// True only while aggregation is enabled and checked, a row is selected, the list has more
        /// than one row, and the selected row is not the last.
        /// </summary>
        private bool CanDesignDown
        {
            get
            {
                bool canDown = false;
                if ( checkBoxAggregateDesign.Enabled && checkBoxAggregateDesign.Checked )
                {
                    if ( listViewDesigns.SelectedItems.Count > 0 )
                    {
                        int index = listViewDesigns.SelectedItems[0].Index;

                        if ( listViewDesigns.Items.Count.Equals( 1 ) )
                        {
                            canDown = false;
                        }
                        else
                        {
                            if ( index.Equals( 0 ) )
                            {
                                canDown = true;
                            }
                            else if ( index.Equals( listViewDesigns.Items.Count - 1 ) )
                            {
                                canDown = false;
                            }
                            else
                            {
                                canDown = true;
                            }
                        }
                    }
                    else
                    {
                        canDown = false;
                    }
                }
                else
                {
                    canDown = false;
                }
                return canDown;
            }
        }

        /// <summary>
        /// A checked design file is added; any other node, including a checked folder, is descended
        /// into. The cast relies on every node's Tag being a Descriptor, as designNodes sets it.
        /// </summary>
        private void selectedList( TreeNodeCollection tnc , ref List<Descriptor> selected )
        {
            foreach ( TreeNode node in tnc )
            {
                Descriptor desc = (Descriptor)node.Tag;
                if ( node.Checked && desc.IsDesignFile )
                {
                    selected.Add( desc );
                }
                else
                {
                    selectedList( node.Nodes , ref selected );
                }
            }
        }

        /// <summary>
        /// Resets every node's number to int.MinValue so that only designs still in the list
        /// receive a number from decisionDesignNo.
        /// </summary>
        private void initDesignNo( TreeNodeCollection tnc )
        {
            foreach ( TreeNode node in tnc )
            {
                ( (Descriptor)node.Tag ).DesignOutNo = int.MinValue;
                if ( node.Nodes.Count.Equals( 0 ) == false )
                {
                    initDesignNo( node.Nodes );
                }
            }
        }

        /// <summary>
        /// Finds the node whose full path equals path and sets its number. The break ends the scan
        /// of that level once a match is found, while a subtree is searched for each node that did
        /// not match.
        /// </summary>
        private void setDesignNo( TreeNodeCollection tnc , string path , int no )
        {
            foreach ( TreeNode node in tnc )
            {
                Descriptor desc = (Descriptor)node.Tag;
                if ( desc.Path.Equals( path ) )
                {
                    desc.DesignOutNo = no;
                    break;
                }

                if ( node.Nodes.Count.Equals( 0 ) == false )
                {
                    setDesignNo( node.Nodes , path , no );
                }
            }
        }

        /// <summary>
        /// Succeeds when at least one design file is checked; the order and the aggregate setting
        /// play no part.
        /// </summary>
        public bool Validation()
        {
            bool result = false;

            result = !SelectedDesigns.Count.Equals( 0 );

            return result;
        }

        /// <summary>
        /// Replaces the placeholder texts that the designer puts in both labels.
        /// </summary>
        public void SetVersionInfoString( string version , string expireDate )
        {
            labelVersion.Text = version;
            labelExpirationDate.Text = expireDate;
        }

        private void FormSelectReportSheets_Shown( object sender , System.EventArgs e )
        {
            // Reset on each showing, so closing with the title bar X goes through the cancel
            // handling until Back or Next sets it.
            canClose = false;

            // The Contains test keeps the folder path from being appended again when the form is
            // shown a second time.
            if ( labelNote1.Text.Contains( DesignDir ).Equals( false ) )
            {
                this.labelNote1.Text = this.labelNote1.Text + "\r\n\r\n" + DesignDir;
            }

            TreeNode tn = null;

            // Drawing is suspended while the whole tree is rebuilt and the checks are restored.
            treeViewFeature.BeginUpdate();

            treeViewFeature.Nodes.Clear();

            // Creating a missing folder ensures that designNodes yields a root node for the tree.
            if ( Directory.Exists( DesignDir ).Equals( false ) )
            {
                Directory.CreateDirectory( DesignDir );
            }
            treeViewFeature.Nodes.Clear();
            designNodes( DesignDir , ref tn , 0 );
            treeViewFeature.Nodes.Add( tn );

            // Restores earlier choices: the i-th path gets DesignOutNo i and its node is checked.
            // These checks are made in code, so AfterCheck ignores them and no cascading runs.
            if ( PropSelected != null )
            {
                for ( int i = 0 ; i < PropSelected.Count ; i++ )
                {
                    string path = PropSelected[i];

                    Descriptor selected = new Descriptor( path );
                    selected.DesignOutNo = i;

                    if ( tn != null )
                    {
                        designChecked( tn.Nodes , selected );
                    }
                }
            }

            treeViewFeature.EndUpdate();

            // Enables the aggregate checkbox only if restored designs are checked, and reapplies
            // AggregateDesign to it.
            aggregateDesignButtonEnabled();

            treeViewFeature.Focus();

            treeViewFeature.ExpandAll();
        }

        /// <summary>
        /// Searches the whole tree for a file node whose path equals desc.Path, copies its number,
        /// checks it, and adds its list row numbered by its position in PropSelected.
        /// </summary>
        private void designChecked( TreeNodeCollection tnc , Descriptor desc )
        {
            if ( tnc.Count.Equals( 0 ) == false )
            {
                foreach ( TreeNode node in tnc )
                {
                    if ( node.Tag != null )
                    {
                        Descriptor nodeTag = node.Tag as Descriptor;

                        if ( nodeTag.IsDesignFile )
                        {
                            if ( nodeTag.Path.Equals( desc.Path ) )
                            {
                                nodeTag.DesignOutNo = desc.DesignOutNo;
                                node.Checked = true;

                                updateListViewDesigns( false );

                                break;
                            }
                        }

                        designChecked( node.Nodes , desc );
                    }
                }
            }
        }

        /// <summary>
        /// Builds one node for the folder newNodeName with a child for each .frx file, attaches it
        /// to pNode or makes it the root when pNode is null, then recurses into subfolders. With
        /// RecursionCount 2, the root (count 0), its subfolders (1) and theirs (2) are added;
        /// folders reached with count 3 return at once.
        /// </summary>
        private void designNodes( string newNodeName , ref TreeNode pNode , int recursionCount = 0 )
        {
            if ( recursionCount > Properties.Settings.Default.RecursionCount )
            {
                return;
            }

            recursionCount++;

            if ( Directory.Exists( newNodeName ) )
            {
                DirectoryInfo directoryInfo = new DirectoryInfo( newNodeName );
                TreeNode currentNode = new TreeNode( directoryInfo.Name );

                Descriptor treeDirTag = new Descriptor( newNodeName );
                currentNode.Tag = treeDirTag;

                List<string> files = directoryInfo.GetFiles().Where( r => r.Extension.Equals( Descriptor.Extension ) ).Select( s => s.FullName ).ToList();

                foreach ( string file in files )
                {
                    string name = Path.GetFileNameWithoutExtension( file );
                    TreeNode subNode = new TreeNode( name );

                    Descriptor treeFileTag = new Descriptor( file );
                    subNode.Tag = treeFileTag;

                    currentNode.Nodes.Add( subNode );
                }

                if ( pNode == null )
                {
                    pNode = currentNode;
                }
                else
                {
                    pNode.Nodes.Add( currentNode );
                }

                foreach ( DirectoryInfo child in directoryInfo.GetDirectories() )
                {
                    designNodes( child.FullName , ref currentNode , recursionCount );
                }
            }
        }

        /// <summary>
        /// Turns the list view into output numbers: every node is reset, then each row's number
        /// column is applied to the node whose path is DesignDir plus the row's relative path. For
        /// example, DesignDir "root\" and row "sub\a.frx" numbered 1 set DesignOutNo 1 on node
        /// "root\sub\a.frx".
        /// </summary>
        private void decisionDesignNo()
        {
            initDesignNo( this.treeViewFeature.Nodes );

            foreach ( ListViewItem item in this.listViewDesigns.Items )
            {
                int no = 0;
                // The number column text is read into no through Extentions.ToInt; no starts at 0.
                Extentions.ToInt( item.SubItems[0].Text , ref no );

                string path = this.DesignDir + item.SubItems[1].Text;

                setDesignNo( this.treeViewFeature.Nodes , path , no );
            }
        }

        private void buttonPrev_Click( object sender , System.EventArgs e )
        {
            // Set before Close so that FormClosing skips the cancel handling.
            canClose = true;

            decisionDesignNo();
            // No tells the caller to go back a step; the numbers are fixed first so SortedDesigns
            // reflects the list.
            DialogResult = DialogResult.No;
            Close();
        }

        private void buttonNext_Click( object sender , System.EventArgs e )
        {
            // Numbers are fixed before validation so SortedDesigns matches the list when the
            // caller reads it after Yes.
            decisionDesignNo();

            if ( Validation() )
            {
                canClose = true;
                DialogResult = DialogResult.Yes;
                Close();
            }
            else
            {
                ReportETLConfigure.Log.Logger.Instance.Error( Properties.Resources.MsgErrSelectSheet );
                MessageBox.Show( this , Properties.Resources.MsgErrSelectSheet , Properties.Resources.Type_Error , MessageBoxButtons.OK , MessageBoxIcon.Error );
                // None keeps the form open after the error message, and canClose stays false.
                DialogResult = DialogResult.None;
            }
        }

        private void buttonCancel_Click( object sender , System.EventArgs e )
        {
            // canClose is still false here, so FormClosing runs the cancel handling and decides
            // whether the form really closes.
            Close();
        }

        private void checkBoxAggregateDesign_CheckedChanged( object sender , System.EventArgs e )
        {
            // Stores the choice, then resynchronizes the list with the checked designs.
            this.AggregateDesign = this.checkBoxAggregateDesign.Checked;

            updateListViewDesigns( true );
        }

        /// <summary>
        /// Brings the list in line with the checked designs by comparing counts: fewer rows than
        /// selections adds the missing ones, more rows removes rows that are no longer selected,
        /// and equal counts leave the list as it is.
        /// </summary>
        private void updateListViewDesigns( bool updt )
        {
            int diff = this.listViewDesigns.Items.Count - Selected.Count;

            if ( diff < 0 )
            {
                foreach ( Descriptor desc in Selected )
                {
                    // Replace removes DesignDir from the path, giving the relative name that is
                    // shown in column 1 and used to look the row up.
                    string path = desc.Path.Replace( this.DesignDir , "" );

                    if ( listViewDesigns.FindSubItems( path , 1 ).Count.Equals( 0 ) )
                    {
                        ListViewItem label = new ListViewItem( path );
                        // With updt the new row takes the next number, for example 0, 1, 2 for
                        // rows appended to an empty list; otherwise it takes the design's index in
                        // PropSelected, so restored rows keep their earlier order.
                        if ( updt )
                        {
                            label.Text = this.listViewDesigns.Items.Count.ToString();
                        }
                        else
                        {
                            label.Text = this.PropSelected.IndexOf( desc.Path ).ToString();
                        }

                        label.SubItems.Add( path );

                        this.listViewDesigns.Items.Add( label );
                    }
                }
            }
            else if ( diff > 0 )
            {
                int removed = 0;
                // Iterates over a copy because rows are removed inside the loop.
                foreach ( ListViewItem item in listViewDesigns.Items.Cast<ListViewItem>().ToList() )
                {
                    string path = item.SubItems[1].Text;
                    path = this.DesignDir + path;
                    if ( SelectedDesigns.Contains( path ).Equals( false ) )
                    {
                        listViewDesigns.Items.Remove( item );
                        removed++;
                    }
                    else
                    {
                        // For example, with rows 0 A, 1 B, 2 C and B unchecked, B is removed and C
                        // becomes 1.
                        if ( removed > 0 )
                        {
                            // Rows after removed rows shift their number down by that many.
                            int no = 0;
                            Extentions.ToInt( item.SubItems[0].Text , ref no );
                            item.SubItems[0].Text = ( no - removed ).ToString();
                        }
                    }
                }
            }
            else
            {
                // なし
            }
        }

        private void treeViewFeature_AfterCheck( object sender , TreeViewEventArgs e )
        {
            // Unknown marks a check changed in code, which covers the cascades below and the
            // restored selections, so those changes do not run this handler again.
            if ( e.Action == TreeViewAction.Unknown )
            {
            }
            else
            {
                // Order matters: the children follow the node first, the parents are recomputed
                // next, and only then are the checkbox and list updated from the final tree.
                CheckAllChildNode( e.Node );

                CheckAllParentsNode( e.Node );

                aggregateDesignButtonEnabled();

                updateListViewDesigns( true );
            }
        }

        /// <summary>
        /// The checkbox is enabled only while at least one design is checked. When enabled, it is
        /// set from AggregateDesign, which raises CheckedChanged and updates the list if the value
        /// differs.
        /// </summary>
        private void aggregateDesignButtonEnabled()
        {
            bool enabled = this.SelectedDesigns.Count > 0;

            if ( this.checkBoxAggregateDesign.Enabled.Equals( enabled ) == false )
            {
                this.checkBoxAggregateDesign.Enabled = enabled;
            }

            if ( this.checkBoxAggregateDesign.Enabled )
            {
                this.checkBoxAggregateDesign.Checked = this.AggregateDesign;
            }
        }

        /// <summary>
        /// Copies the node's check state onto its whole subtree, so checking a folder checks every
        /// file under it.
        /// </summary>
        private void CheckAllChildNode( TreeNode node )
        {
            if ( node == null || node.Nodes == null ) return;

            foreach ( TreeNode nd in node.Nodes )
            {
                if ( !nd.Checked.Equals( node.Checked ) )
                {
                    nd.Checked = node.Checked;
                }

                CheckAllChildNode( nd );
            }
        }

        /// <summary>
        /// A parent is checked exactly when all of its children are; the rule is applied again at
        /// each level up to the root.
        /// </summary>
        private void CheckAllParentsNode( TreeNode node )
        {
            if ( node == null || node.Parent == null ) return;

            bool isChecked = true;
            foreach ( TreeNode nd in node.Parent.Nodes )
            {
                if ( !nd.Checked )
                {
                    isChecked = false;
                }
            }

            if ( isChecked )
            {
                if ( !node.Parent.Checked )
                {
                    node.Parent.Checked = true;
                }
            }
            else
            {
                if ( node.Parent.Checked )
                {
                    node.Parent.Checked = false;
                }
            }

            CheckAllParentsNode( node.Parent );
        }

        /// <summary>
        /// Only the names in column 1 are swapped; the number column stays in row order, so the
        /// moved design gets the smaller number when decisionDesignNo runs. For example, rows 0 A,
        /// 1 B with B selected become 0 B, 1 A.
        /// </summary>
        private void buttonDesignUp_Click( object sender , System.EventArgs e )
        {
            if ( this.CanDesignUp )
            {
                int current = listViewDesigns.SelectedItems[0].Index;
                string selectedName = listViewDesigns.Items[current].SubItems[1].Text;

                int upper = current - 1;
                string upperName = listViewDesigns.Items[upper].SubItems[1].Text;

                listViewDesigns.Items[upper].SubItems[1].Text = selectedName;
                listViewDesigns.Items[current].SubItems[1].Text = upperName;

                listViewDesigns.Items[upper].Selected = true;
                this.listViewDesigns.Items[current].Selected = false;
            }

            listViewDesigns.Focus();
        }

        /// <summary>
        /// Works like the Up handler: names are swapped with the row below, the numbers stay in
        /// place, and the selection follows the moved name.
        /// </summary>
        private void buttonDesignDown_Click( object sender , System.EventArgs e )
        {
            if ( this.CanDesignDown )
            {
                int current = this.listViewDesigns.SelectedItems[0].Index;
                string selectedName = this.listViewDesigns.Items[current].SubItems[1].Text;

                int lower = current + 1;
                string lowerName = this.listViewDesigns.Items[lower].SubItems[1].Text;

                this.listViewDesigns.Items[current].SubItems[1].Text = lowerName;
                this.listViewDesigns.Items[lower].SubItems[1].Text = selectedName;

                this.listViewDesigns.Items[current].Selected = false;
                this.listViewDesigns.Items[lower].Selected = true;
            }

            this.listViewDesigns.Focus();

        }

        /// <summary>
        /// When canClose is false (title bar X or Cancel), the cancel handler's result becomes
        /// DialogResult, and any result other than Cancel stops the close.
        /// </summary>
        private void FormSelectReportSheets_FormClosing( object sender , FormClosingEventArgs e )
        {
            if ( canClose.Equals( false ) )
            {
                // 右上の×ボタンを、キャンセルボタンと同じ扱いにする
                DialogResult = WizardSequence.WizardSeqAction.CancelButtonClick( this );
                if ( DialogResult.Equals( DialogResult.Cancel ) == false )
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
