////////////////////////////////////////////////////////////////////////////
//
// QTRepositoryForm
//	
// Object Repository form for user interface
//
////////////////////////////////////////////////////////////////////////////

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Dorvevia.QTP.RepositoryEditorBase;
using Dorvevia.QTP.ORObjectView;
using System.Reflection;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Data;
using Dorvevia.QTP.NetUtils;
using FlowIfsLib;
using ObjectManagersManagerLib;
using QTApplicationObjLib;
using ObjectManagerLib;
using TestObjectPropsGridLib;
using Infragistics.Win.UltraWinEditors;  
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System.Runtime.Serialization.Formatters.Soap;
using IConnectionPoint = System.Runtime.InteropServices.ComTypes.IConnectionPoint;
using IConnectionPointContainer = System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;

namespace Dorvevia.QTP.QTRepositoryEditor
{
	/// <summary>
	/// Object Repository editor form.
	/// </summary>
	public class QTRepositoryForm : ORBaseForm,
        FlowIfsLib._DActionsEvents,
        QTApplicationObjLib._IQTApplicationEvents, 
        QTApplicationObjLib._IQTFrameEvents,
        ActionInterfacesWrapperLib._DTestComponentEvents
    {
    #region Members

        /// <summary>
        /// Marks a path as an external resource. IsExternalResource splits the path on ';' and
        /// compares the first field with this exact text. ExportLocalRepository uses the result to
        /// decide whether the target is added to the file database before export or locked only
        /// after it.
        /// </summary>
        public const string m_cERPrefix = "[QC-RESOURCE]";

        /// <summary>
        /// Win32 message ids that WndProc watches. WM_CREATE installs the message hook and
        /// WM_DESTROY removes it, so the hook lives exactly as long as the form's window handle.
        /// </summary>
        private const int WM_CREATE = 0x0001;
        private const int WM_DESTROY = 0x0002;
        /// <summary>
        /// WM_KEYFIRST and WM_KEYLAST bound the keyboard message range. The hook handler drops any
        /// message outside it before looking at key codes.
        /// </summary>
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_CHAR = 0x0102;
        private const int WM_KEYLAST = 0x0109;
        private const int WM_LBUTTONDOWN = 0x0201;
        /// <summary>
        /// Compared with the hook's wParam. In a WH_GETMESSAGE hook, PM_REMOVE means the message is
        /// being taken off the queue, so keys act once rather than also on every peek.
        /// </summary>
        private const int PM_REMOVE = 1;
        private const int VK_ESCAPE = 0x1B;
        private const int VK_F1 = 0x70;
        /// <summary>
        /// Character codes that WM_CHAR carries when Ctrl is held with a letter: the code is the
        /// letter's place in the alphabet. F is 6, Y is 25 and Z is 26.
        /// </summary>
        private const int CTRL_F_CHAR = 6;
        private const int CTRL_Y_CHAR = 25;
        private const int CTRL_Z_CHAR = 26;
        /// <summary>
        /// Index passed to SetWindowLong by SetOwner to replace the form's owner window.
        /// </summary>
        private const int GWL_HWNDPARENT = -8;
        /// <summary>
        /// Pixels added above a drop-down's screen rectangle in ClosePopupMenu. A click up to 20
        /// pixels above the drop-down therefore still counts as inside it.
        /// </summary>
        private const int MENU_CLOSE_MARGIN = 20;

        /// <summary>
        /// While true, m_SorFilterCombo_ToolValueChanged returns at once. It is set around
        /// programmatic selection changes in FillFilterCombo and SaveSettingsObject, so those
        /// changes do not rebuild the tree.
        /// </summary>
        private bool m_bIgnoreEvents;
        /// <summary>
        /// Read-only state of the node the tree reported last through PostNodeSelectedInQTEx.
        /// CanDefineNewTestObject consults it for any selected node other than the root.
        /// </summary>
        private bool m_bCurrentNodeReadOnly;
        /// <summary>
        /// Filter tool fetched by key in the constructor. FillFilterCombo tags each of its items
        /// with a ComboItemInfoStrct, which the value-changed handler switches on.
        /// </summary>
        private ComboBoxTool m_SorFilterCombo;
        private System.Resources.ResourceManager m_StringRC;
        /// <summary>
        /// Container of the test's components. Load takes it from the rack's "ActiveFlow" object
        /// and OnPostOpenTest from the current test. LoadComboWithTestActions and
        /// SelectedIndexChangedHelper read names and components from it.
        /// </summary>
        private ActionInterfacesWrapperLib.ITestComponentContainer m_testComponentContainer;
        /// <summary>
        /// Component for the action shown in ActionCombo. The form is advised on its event
        /// connection point through m_ComponentConnectionPoint and m_ComponentdwCookie. Its
        /// ObjectManager supplies the tree, and SetReadOnlyMode reads its IsExternal flag.
        /// </summary>
        private ActionInterfacesWrapperLib.ITestComponent m_currentSelectedAction;
        /// <summary>
        /// Set by SetReadOnlyMode when the action is external, its object manager is read-only, or
        /// the form came up from an external find. UpdateFormTitle appends the read-only text to
        /// the title only while this is true.
        /// </summary>
        private bool m_bIsCurrentActionOMReadOnly;
        private bool m_bIsUpFromExternalFind;
        /// <summary>
        /// True only while a repository other than All or Local is chosen in the filter. In that
        /// state Copy to Local is off, the repository box shows the filter's tooltip path, and
        /// adding objects offers to switch back to All.
        /// </summary>
        private bool m_bIsInSpecficSORFilter;
        /// <summary>
        /// Set only by DoReadOnly. SetReadOnlyMode ORs it with the action's own read-only state, so
        /// a forced read-only survives action changes.
        /// </summary>
        private bool m_bForceReadOnly;
        /// <summary>
        /// Set by SetActionLabel from the check that the document type is a business component.
        /// While true, the combo is hidden, and Export and Replace and the association admin tool
        /// are disabled.
        /// </summary>
        private bool m_bInBCorAAMode;
        /// <summary>
        /// Set by SetActionLabel from GetIsTemplate. While true, the Local Objects filter item is
        /// left out, Export is disabled and DoReadOnly(true) forces read-only.
        /// </summary>
        private bool m_bInAAMode;
        /// <summary>
        /// Width of the action label as designed, captured in Load. SetActionLabel restores it when
        /// the combo is shown again after the label was stretched across the tree panel.
        /// </summary>
        private int m_ActionsLabelWidth;
        /// <summary>
        /// Filter index applied at the end of Load, only when it is above 0 and below the number of
        /// filter items.
        /// </summary>
        private int m_nInitialSORSelection;
        /// <summary>
        /// Action to select when Load fills the combo. SetInitActionAndSOR sets it only when a
        /// non-empty name is passed.
        /// </summary>
        private string m_strInitialAction;
        /// <summary>
        /// File database from the application object. It turns repository virtual paths into
        /// display strings and, cast to IFileLock, locks files for export.
        /// </summary>
        private QTApplicationObjLib.IQTFileDB4 m_pQTFileDB;
        /// <summary>
        /// Each connection point is paired with the cookie returned by Advise. A cookie of 0 means
        /// not advised, which the unadvise code in OnPreOpenTest, SelectedIndexChangedHelper and
        /// the Closing handler checks before calling Unadvise.
        /// </summary>
        private IConnectionPoint m_AppConnectionPoint;
        private int m_AppdwCookie;
        private IConnectionPoint m_FrameConnectionPoint;
        private int m_FramedwCookie;
        /// <summary>
        /// Owner window set by SetOwner. When non-zero, AddObjects uses it as the parent for
        /// DoLearn in place of the form's own handle.
        /// </summary>
        private IntPtr m_hwndOwner;
        private IConnectionPoint m_FlowConnectionPoint;
        private int m_FlowdwCookie;
        private IConnectionPoint m_ComponentConnectionPoint;
        private int m_ComponentdwCookie;
        /// <summary>
        /// Directory of the settings and toolbar layout XML files. File names are joined to it by
        /// plain string concatenation, so the value is used as a prefix exactly as returned.
        /// </summary>
        private string m_ContainingDirectory;
        /// <summary>
        /// Deserialized in the constructor, or created with defaults. Constructor and Load read
        /// window state and bounds from it; SaveSettingsObject writes it back and then sets it to
        /// null.
        /// </summary>
        internal SettingsObj m_Settings;
        /// <summary>
        /// Single FindReplace dialog, created on first use by LaunchFindDlg and reset to null by
        /// its Closed event so the next request creates a new one.
        /// </summary>
        private FindReplace m_findDlg;
        /// <summary>
        /// Records that a properties-grid button click disabled the find dialog, so the next grid
        /// edit enables it again.
        /// </summary>
        private bool m_bEnableFindDlg;
        /// <summary>
        /// Minimum size captured in Load and restored by HandleViewMode when leaving compact mode.
        /// </summary>
        private Size m_OriginalMimimumSize;
        private ButtonTool m_ViewModeBtn;
        /// <summary>
        /// WH_GETMESSAGE hook whose handler closes drop-downs on clicks and turns F1, Escape,
        /// Ctrl+F, Ctrl+Z and Ctrl+Y into form commands.
        /// </summary>
        private Dorvevia.QTP.NetUtils.LocalWindowsHook lclWindowsHook;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label RepLabel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ORBaseForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ORBaseForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ORBaseForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ORBaseForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsMngr;
        private System.Windows.Forms.Label ActionLabel;
        private System.Windows.Forms.Panel ActionPanel;
        private System.Windows.Forms.ComboBox ActionCombo;
        private System.Windows.Forms.TextBox RepositorySourcetextBox;
        private System.Windows.Forms.ToolTip repositorySourcetoolTip;

        /// <summary>
        /// Used only by SetOwner with GWL_HWNDPARENT. It returns the value previously stored at
        /// that index.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLongA(int hwnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Non-zero enables the window and zero disables it. Both OnApplicationEnabled and the
        /// public EnableWindow(bool) overload convert their bool this way.
        /// </summary>
        [DllImport("user32", EntryPoint = "EnableWindow")]
        public static extern int EnableWindow(int hwnd, int fEnable);

        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(uint type);

        /// <summary>
        /// Returns non-zero for an enabled window. The hook handler compares the result with 1 and
        /// ignores keys while the form is disabled.
        /// </summary>
        [DllImport("user32", EntryPoint = "IsWindowEnabled")]
        public static extern int IsWindowEnabled(int hwnd);

    #endregion

    #region Construction

        /// <summary>
        /// None of the four position arguments is read here. Placement comes from the saved
        /// settings through SetBounds in Load, and StartPosition is set to Manual below. Any
        /// exception aborts the rest of the setup silently.
        /// </summary>
        public QTRepositoryForm(int left, int bottom, int right, int top)
        {
            try
            {
                InitializeComponent();
                m_bCurrentNodeReadOnly = false;
                // Fixed position for the properties control panel inside the properties panel.
                TOPropsControlPanel.Location = new Point(8, 93);
                axTOPropsGridCtrl.TabIndex = 7;
                // These two grid events drive the find dialog: a button click disables it and the
                // next edit enables it again.
                axTOPropsGridCtrl.OnButtonClick += new AxTestObjectPropsGridLib._ITOPropsGridCtrlEvents_OnButtonClickEventHandler(axTOPropsGridCtrl_OnButtonClick);
                axTOPropsGridCtrl.OnEdit += new AxTestObjectPropsGridLib._ITOPropsGridCtrlEvents_OnEditEventHandler(axTOPropsGridCtrl_OnEdit);
                m_StringRC = new System.Resources.ResourceManager("QTRepositoryEditor.Res.Strings", typeof(QTRepositoryForm).Assembly);

                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // Settings files live next to this assembly. Backup runs before
                // ReadAndCreateSettingObject opens the settings file.
                m_ContainingDirectory = BaseSettings.GetSettingsContaingDirectory(executingAssembly.Location);
                string[] userFiles = { "ORQTUISettings.xml", "ORQTUIToolBarLayout.xml" };
                BaseSettings.BackupUserFilesIfNeeded(m_ContainingDirectory, "ORQTUISettings.xml", typeof(SettingsObj), userFiles);
                ReadAndCreateSettingObject();

                // Tools are found by key. If "FilterTool" were missing, IndexOf returns -1 and the
                // lookup throws, which the outer catch swallows.
                m_SorFilterCombo = (ComboBoxTool)(ultraToolbarsMngr.Tools[ultraToolbarsMngr.Tools.IndexOf("FilterTool")]);
                m_SorFilterCombo.ToolValueChanged += new ToolEventHandler(m_SorFilterCombo_ToolValueChanged);
                m_ViewModeBtn = (ButtonTool)(ultraToolbarsMngr.Tools[ultraToolbarsMngr.Tools.IndexOf("ViewModeTool")]);

                // Only the window state is applied here. Bounds wait for Load, and Manual start
                // position stops Windows from choosing a location first.
                this.WindowState = m_Settings.FormWindowState;
                this.StartPosition = FormStartPosition.Manual;

                // WndProc also creates the hook on WM_CREATE, and either can run first, so both
                // create it only when absent. The handler is attached only here.
                if (lclWindowsHook == null)
                {
                    lclWindowsHook = new Dorvevia.QTP.NetUtils.LocalWindowsHook(HookType.WH_GETMESSAGE);
                }
                lclWindowsHook.HookInvoked += new Dorvevia.QTP.NetUtils.LocalWindowsHook.HookEventHandler(lclWindowsHook_HookInvoked);
            }
            catch (System.Exception)
            {
            }
        }

    #endregion

    #region ORBase Event Implementations

        //
        // OnChangedUndoStackState implementation
        //
        public override void OnChangedUndoStackState(bool bStackEmpty)
        {
            // Called through the base class when the undo stack becomes empty or non-empty. The
            // Undo tool is enabled exactly when something can be undone.
            Infragistics.Win.UltraWinToolbars.ButtonTool tool = (ButtonTool)(ultraToolbarsMngr.Tools[ultraToolbarsMngr.Tools.IndexOf("ToolUndo")]);
            tool.SharedProps.Enabled = (!bStackEmpty);
        }


        //
        // OnChangedRedoStackState implementation
        //
        public override void OnChangedRedoStackState(bool bStackEmpty)
        {
            // Same rule for Redo: the tool is enabled only while the redo stack holds entries.
            Infragistics.Win.UltraWinToolbars.ButtonTool tool = (ButtonTool)(ultraToolbarsMngr.Tools[ultraToolbarsMngr.Tools.IndexOf("ToolReDo")]);
            tool.SharedProps.Enabled = (!bStackEmpty);
        }

      #endregion  

      #region ActionInterfacesWrapperLib._DTestComponentEvents Interface implementation

        //
        // ActionAdded implementation
        //
        public void ActionAdded(int initiatorId, string bstrNewActionName)
        {
            try
            {
                // The combo is sorted, so the new action lands in alphabetical position, not at
                // the end.
                ActionCombo.Items.Add(bstrNewActionName);
            }
            catch (System.Exception)
            {
            }
        }


        //
        // ActionRemoved implementation
        //
        public void ActionRemoved(int initiatorId, string bstrRemovedActionName)
        {
            try
            {
                string curTreeItem = (string)ActionCombo.SelectedItem;
                // The selection is read first, since removing the selected entry can change
                // SelectedItem. Removing an entry above it moves the selection while the entry
                // still stands in the list, so the combo's handler is off meanwhile.
                ActionCombo.SelectedIndexChanged -= new System.EventHandler(this.ActionCombo_SelectedIndexChanged);
                ActionCombo.Items.Remove(bstrRemovedActionName);
                ActionCombo.SelectedIndexChanged += new System.EventHandler(this.ActionCombo_SelectedIndexChanged);
                // Setting index 0 fires SelectedIndexChanged, because the handler was re-attached
                // above, which loads the first action's object manager into the tree. If the list
                // is now empty, the setter throws and the catch ignores it.
                if (curTreeItem == bstrRemovedActionName)
                {
                    //
                    // The current action has been removed; change the active action to be the first one
                    //
                    ActionCombo.SelectedIndex = 0;
                }
            }
            catch (System.Exception)
            {
            }
        }


        //
        // ActionRenamed implementation
        //
        public void ActionRenamed(int initiatorId, string bstrCurActionName, string bstrCurActionNewName)
        {
            try
            {
                // The combo is sorted, so Add returns the new name's sorted index. The new name is
                // added and selected before the old one is removed, so the selection moves to the
                // renamed action. The removal only shifts that selection, so the combo's handler is
                // off meanwhile.
                int nIndex = ActionCombo.Items.Add(bstrCurActionNewName);
                // The comparison uses the displayed text. Example: renaming A to B while A is
                // shown adds B, selects B with the handler attached so the tree reloads from the
                // renamed component, then silently removes A.
                if (ActionCombo.Text == bstrCurActionName)
                {
                    ActionCombo.SelectedIndex = nIndex;
                }
                ActionCombo.SelectedIndexChanged -= new System.EventHandler(this.ActionCombo_SelectedIndexChanged);
                ActionCombo.Items.Remove(bstrCurActionName);
                ActionCombo.SelectedIndexChanged += new System.EventHandler(this.ActionCombo_SelectedIndexChanged);
            }
            catch (System.Exception)
            {
            }
        }


        //
        // ActionCopied implementation
        //
        public void ActionCopied(int initiatorId, string bstrCopiededActionName, string bstrNewActionName)
        {
        }


        //
        // ActiveActionChanged implementation
        //
        public void ActiveActionChanged(int initiatorId, string bstrCurActionName)
        {
        }


        //
        // ActionShared implementation
        //
        public void ActionShared(int initiatorId, string bstrSharedActionName, int bSharedUnshared)
        {
        }


        //
        // PreActionRenamed implementation
        //
        public void PreActionRenamed(int initiatorId, string bstrCurActionName, string bstrCurActionNewName)
        {
        }


        //
        // ActionSplited implementation
        //
        public void ActionSplited(int initiatorId, string bstrSplitedActionName, string bstrNewActionName, int bNested, int lScriptLine)
        {
            try
            {
                // A split creates a new action, so only an entry is added. The current selection
                // and tree stay as they are.
                ActionCombo.Items.Add(bstrNewActionName);
            }
            catch (System.Exception)
            {
            }
        }


        //
        // PreActionRemoved implementation
        //
        public void PreActionRemoved(int initiatorId, string bstrRemovedActionName)
        {
        }


        //
        // MissingActionRemoved implementation
        //
        public void MissingActionRemoved(int initiatorId, string bstrRemovedMissingActionName)
        {
        }


      #endregion  

      #region _IQTApplicationEvents Interface implementation

        //
        // OnApplicationEnabled implementation
        //
        public void OnApplicationEnabled(bool bEnabled)
        {
            try
            {
                // Keeps the form's enabled state in step with the host application, so the form is
                // disabled while the host is.
                EnableWindow(this.Handle.ToInt32(), bEnabled ? 1 : 0);
            }
            catch (System.Exception)
            {
            }
        }


        //
        // OnPreOpenTest implementation
        //
        public void OnPreOpenTest(string bsTestPath)
        {
            try
            {
                // Drops every reference to the closing test before the new one opens. Connection
                // points are unadvised while still live and then released, and cookies are reset
                // to 0 so the Closing handler will not unadvise them again.
                if (null != this.m_testComponentContainer)
                {
                    if (Marshal.IsComObject(this.m_testComponentContainer)) Marshal.ReleaseComObject(this.m_testComponentContainer);
                }

                if (this.m_FlowdwCookie != 0)
                {
                    this.m_FlowConnectionPoint.Unadvise(this.m_FlowdwCookie);
                    if (Marshal.IsComObject(this.m_FlowConnectionPoint)) Marshal.ReleaseComObject(this.m_FlowConnectionPoint);
                    this.m_FlowdwCookie = 0;
                }

                if (null != this.m_currentSelectedAction)
                {
                    if (Marshal.IsComObject(this.m_currentSelectedAction)) Marshal.ReleaseComObject(this.m_currentSelectedAction);
                    this.m_currentSelectedAction = null;
                }

                if (this.m_ComponentdwCookie != 0)
                {
                    this.m_ComponentConnectionPoint.Unadvise(this.m_ComponentdwCookie);
                    if (Marshal.IsComObject(m_ComponentConnectionPoint)) Marshal.ReleaseComObject(m_ComponentConnectionPoint);
                    this.m_ComponentdwCookie = 0;
                }	

                // Detaches the base form from the old test's rack before its object manager and
                // tree objects are released.
                base.SetRack(IntPtr.Zero);

                if (null != this.m_ObjMgr)
                {
                    if (Marshal.IsComObject(this.m_ObjMgr)) Marshal.ReleaseComObject(this.m_ObjMgr);
                }
                // The tree lets go of its object manager after the form's own reference is
                // released.
                orTreeControl.ReleaseOM();

                // Cleared so nothing from the previous test's tree is reselected after the new
                // tree is built.
                this.m_PreviousSelectedItemPath = "";

                // Forcing a collection and waiting for finalizers lets unreferenced runtime
                // callable wrappers from the old test release their COM objects now, not at some
                // later collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (System.Exception)
            {
            }
        }


        //
        // OnPostOpenTest implementation
        //
        public void OnPostOpenTest(string bsTestPath)
        {
            IQTApplication pQtApp= null;
            QTApplicationObjLib.IObjectRack rack = null;
            IntPtr pRack = IntPtr.Zero;

            try
            {
                // The application object is created late-bound by its ProgID, then cast to the
                // interop interface.
                object comObj = Microsoft.VisualBasic.Interaction.CreateObject("Dorvevia.QTApplicationImpl", "");
                pQtApp = (QTApplicationObjLib.IQTApplication) comObj;

                m_testComponentContainer = (ActionInterfacesWrapperLib.ITestComponentContainer) pQtApp.GetCurrentTest();

                // get hold of the rack
                QTApplicationObjLib.IObjectRackClient client = (QTApplicationObjLib.IObjectRackClient) m_testComponentContainer;
                // The rack comes from the test container through IObjectRackClient. Base form,
                // tree and later rack lookups all use this rack.
                client.GetRack(ref rack);
                // GetIUnknownForObject adds a reference that the finally block releases. m_Rack
                // keeps the same pointer value after that.
                pRack = Marshal.GetIUnknownForObject(rack);
                this.m_Rack = pRack;
                base.SetRack (pRack);
                // Clears any forced read-only state left from the previous test before the actions
                // are loaded.
                DoReadOnly(false);
                // Fills the action combo and advises the flow events again. OnPreOpenTest
                // unadvised them for the previous test.
                LoadComboWithTestActions();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (pRack != System.IntPtr.Zero)
                {
                    Marshal.Release(pRack);
                }
                if (null != rack)
                {
                    if (Marshal.IsComObject(rack)) Marshal.ReleaseComObject(rack);
                }
                if (null != pQtApp)
                {
                    if (Marshal.IsComObject(pQtApp)) Marshal.ReleaseComObject(pQtApp);
                }
            }
        }


        //
        // OnPreExit implementation
        //
        public void OnPreExit()
        {
            // Closing the form runs the Closing handler, which unadvises every connection point
            // before the application exits.
            this.Close();
        }


        //
        // OnExit implementation
        //
        public void OnExit()
        {
        }


        //
        // OnLaunched implementation
        //
        public void OnLaunched()
        {
        }


        //
        // OnPostSaveTest implementation
        //
        public void OnPostSaveTest(string bsTestPath)
        {
        }


        //
        // OnPreSaveTest implementation
        //
        public void OnPreSaveTest(string bsTestPath)
        {
        }


        //
        // OnPreClose implementation
        //
        public void OnPreClose(out bool bCancel) 
        {
            // The host's close is refused whenever the editor is visible, and the user is told
            // why. A hidden editor never blocks the close.
            bCancel = this.Visible;
            // deny closing if the form is visible
            if (bCancel)
            {
                MessageBox.Show(this, m_StringRC.GetString("IDS_CANNOT_CLOSE_QTP_WHEN_ORE_OPEN"), m_StringRC.GetString("IDS_TITLE"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // void IQTAppEvents.PostRepositoriesListChanged (string bsActionName) implementation
        public void PostRepositoriesListChanged(string bsActionName)
        {
            try
            {
                string curTreeItem = (string)ActionCombo.SelectedItem;
                // Only a change to the action currently shown matters. Other actions are read
                // again when the user selects them.
                if (curTreeItem != bsActionName)
                {
                    return;
                }

                if (null != this.m_currentSelectedAction)
                {
                    ActionInterfacesWrapperLib.IAction iAction = (ActionInterfacesWrapperLib.IAction) this.m_currentSelectedAction;
                    // The object manager is read again, because the repository list behind it has
                    // changed.
                    ObjectManagerLib.IObjectManager objManager = (ObjectManagerLib.IObjectManager) iAction.ObjectManager;
                    orTreeControl.ReleaseOM();
                    this.m_ObjMgr = objManager;
                    if (null != objManager)
                    {
                        // After a rebuild the tree shows all repositories. FillFilterCombo(0)
                        // below lists the new repositories and selects All to match, without
                        // triggering a second rebuild.
                        orTreeControl.BuildTreeFromOM(objManager, true);
                        this.m_bIsInSpecficSORFilter = false;
                        AdviseUNDOMngrEvents(this.m_ObjMgr);
                        FillFilterCombo(0);
                        // The title is reset first because UpdateFormTitle appends the read-only
                        // text to whatever title is already set.
                        this.Text = m_StringRC.GetString("TITLE_ALL_REPOSITORIES");
                        UpdateFormTitle();
                    }
                }	 
            }
            catch (System.Exception)
            {
            }
        }


        // void PreRepositoriesListChanged (string bsActionName);
        public void PreRepositoriesListChanged(string bsActionName)
        {
        }

      #endregion
        
      #region Private & Protected Class Helper Functions

        //-------------------------------Custom Message Hook -----------------------------------------
        protected override void WndProc(ref Message m)
        {
            // The hook must exist before it is installed. This message can arrive before the
            // constructor's own creation code runs.
            if (m.Msg == WM_CREATE) 
            {
                if (lclWindowsHook == null)
                {
                    lclWindowsHook = new Dorvevia.QTP.NetUtils.LocalWindowsHook(HookType.WH_GETMESSAGE);
                }
                lclWindowsHook.Install();
            }
            if(m.Msg == WM_DESTROY) 
            {
                // Removes the hook when the window handle is destroyed, so the handler is not
                // called for a form without a window.
                lclWindowsHook.Uninstall();
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Closes an open drop-down when the mouse is outside it. Example: a drop-down at screen Y
        /// 200 and height 100 becomes Y 180 and height 120, so clicks from 180 to 300 keep it open.
        /// </summary>
        private void ClosePopupMenu()
        {
            Control popupControl = DropDownManager.GetCurrentDropDownControl(this);
            Point mousePos = Control.MousePosition;
            if (popupControl != null )
            {
                Rectangle popupMenuScreen = popupControl.RectangleToScreen(popupControl.Bounds);
                popupMenuScreen.Y = popupMenuScreen.Y - MENU_CLOSE_MARGIN;
                popupMenuScreen.Height = popupMenuScreen.Height + MENU_CLOSE_MARGIN;

                ToolBase activeTool = ultraToolbarsMngr.ActiveTool;
                UltraToolbar ownerToolbar = null;
                if (activeTool != null)
                {
                    ownerToolbar = activeTool.Owner as UltraToolbar;
                }

                if (! popupMenuScreen.Contains(mousePos))
                {
                    // Closes only when no tool is active or the active tool belongs to the main
                    // menu bar. A drop-down opened from a tool on an ordinary toolbar stays open.
                    if (null == activeTool || (null != ownerToolbar && ownerToolbar.IsMainMenuBar))
                    {
                        DropDownManager.CloseDropDown(null);
                    }
                }
            }
        }

        private void lclWindowsHook_HookInvoked(object sender, HookEventArgs e)
        {
            // The hook's lParam points at the message being retrieved. Only Msg and WParam are
            // read from the copy.
            Message msg = (Message) Marshal.PtrToStructure(e.lParam, typeof(Message));
            // Click handling sits before the PM_REMOVE test, so it also runs for messages that are
            // only peeked.
            if (msg.Msg == WM_LBUTTONDOWN)
            {
                ClosePopupMenu();
            }
            // A negative hook code must be passed on untouched, and only messages leaving the
            // queue are handled. Focus and enabled state are checked next.
            if (e.HookCode >= 0 && PM_REMOVE == e.wParam.ToInt32())
            {
                bool bEnable = (1 == QTRepositoryForm.IsWindowEnabled(this.Handle.ToInt32()));

                // Keys are ignored unless focus is in this form and the window is enabled, for
                // example while a modal dialog has disabled it.
                if (!ContainsFocus || !bEnable)
                {
                    return;
                }

                if(msg.Msg < WM_KEYFIRST || msg.Msg > WM_KEYLAST)
                {
                    return;
                }

                // For WM_KEYDOWN this is a virtual-key code; for WM_CHAR it is the character code
                // matched against the CTRL_ constants.
                int nKey = (int)msg.WParam;

                // F1 and Escape are taken on WM_KEYDOWN, and every other key-down passes through
                // untouched. F1 is marked processed, so help opens once; Escape closes open
                // drop-downs but is not marked processed.
                if (msg.Msg == WM_KEYDOWN)
                {
                    if (VK_F1 == nKey)
                    {
                        this.ShowHelp();
                        e.isDialogMessageProcessed = true;
                        return;
                    }
                    else if (VK_ESCAPE == nKey)
                    {
                        DropDownManager.CloseDropDown(null);
                    }

                    return;
                }
                else if (msg.Msg != WM_CHAR)
                {
                    return;
                }

                // Example: Ctrl+Z arrives as WM_CHAR 26, calls Undo unless CanIgnoreShortcut says
                // the focused control should keep it, refreshes the toolbars and marks the message
                // processed. The toolbar's own Ctrl+F/Y/Z handling is cancelled in
                // BeforeShortcutKeyProcessed, so these commands run once.
                switch (nKey)
                {
                    case CTRL_F_CHAR:	// Find
                        {
                            LaunchFindDlg();
                            e.isDialogMessageProcessed = true;
                        }
                        break;
                    case CTRL_Z_CHAR:
                        {
                            // When CanIgnoreShortcut returns true, the message is not marked
                            // processed and passes on to the control that has focus.
                            if (CanIgnoreShortcut(Shortcut.CtrlZ))
                            {
                                break;
                            }
                            Undo();
                            UpdateMenusAndToolbars();
                            e.isDialogMessageProcessed = true;
                        }
                        break;
                    case CTRL_Y_CHAR:
                        {
                            if (CanIgnoreShortcut(Shortcut.CtrlY))
                            {
                                break;
                            }
                            Redo();
                            UpdateMenusAndToolbars();
                            e.isDialogMessageProcessed = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Recomputes the enabled state of every command from the read-only flags, the document
        /// mode, the selection and whether the local repository is empty. Commands call it after
        /// changing anything. An exception leaves the remaining tools as they were.
        /// </summary>
        private void UpdateMenusAndToolbars()
        {
            try
            {
                // Cast with "as", so an object manager without these services leaves bEmpty false
                // and export depends only on mode and read-only state.
                IOMManagerServices spOMManager = m_ObjMgr as IOMManagerServices;
                // allow export only if there's anything to export
                bool bEmpty = false;
                if(null != spOMManager)
                {
                    // ExportLocalRepository exports contained manager 0 as well, so both export
                    // tools are disabled exactly when that manager is empty.
                    IObjectManager4 spObjMgr = spOMManager.ObtainContainedOM(0) as IObjectManager4;
                    if(null != spObjMgr)
                    {
                        bEmpty = spObjMgr.IsEmpty();
                    }
                }

                Infragistics.Win.UltraWinToolbars.RootToolsCollection tools = this.ultraToolbarsMngr.Tools;
                tools["ToolExport"].SharedProps.Enabled = !(m_bInAAMode || bEmpty);
                // Export and Replace also removes objects and changes the action's repository
                // list, so it needs a writable, non-business-component document. Plain Export
                // needs neither.
                tools["ToolExportAndReplace"].SharedProps.Enabled = !(m_bInBCorAAMode || m_bReadOnly || bEmpty);
                tools["ToolClose"].SharedProps.Enabled = true;
                tools["ToolUndo"].SharedProps.Enabled = base.canUndo();
                tools["ToolReDo"].SharedProps.Enabled = base.canRedo();
                tools["ToolCut"].SharedProps.Enabled = this.CanCut();
                tools["ToolCopy"].SharedProps.Enabled = this.CanCopy();
                tools["ToolPaste"].SharedProps.Enabled = this.CanPaste();
                tools["ToolDelete"].SharedProps.Enabled = this.CanDelete();
                tools["ToolUpdateFromApplication"].SharedProps.Enabled = this.CanUpdateFromApp();
                tools["ToolDefineNewTestObject"].SharedProps.Enabled = (!m_bReadOnly && this.CanDefineNewTestObject());
                tools["WebServicesAddObjectsTool"].SharedProps.Enabled = !m_bReadOnly;
                // Renaming is allowed only where deleting is, on a selected object in a writable
                // repository.
                tools["ToolRenameObject"].SharedProps.Enabled = IsObjectSelected() && !m_bReadOnly && CanDelete();
                tools["ToolAddObjects"].SharedProps.Enabled = (!m_bReadOnly);
                tools["ToolFind"].SharedProps.Enabled = true;
                // The find dialog stays usable, but its replace part follows the read-only state.
                if (m_findDlg != null)
                {
                    m_findDlg.EnableButtons(true);
                    m_findDlg.EnableReplace(!ReadOnly);
                }
                tools["ToolReplace"].SharedProps.Enabled = (!m_bReadOnly && orTreeControl.canReplace());
                tools["AssociationAdminTool"].SharedProps.Enabled = !m_bInBCorAAMode;
                tools["CopyToLocal"].SharedProps.Enabled = CanCopyToLocal();
                tools["ToolHighlightObjectInAUT"].SharedProps.Enabled = CanHighlight();
            }
            catch (System.Exception)
            {
            }
            
        }


        private void ultraToolbarsMngr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            //
            // Don't use do-event for all tools because the EditBox will get lost focus
            //
            orTreeControl.IsInEditMode(true, false);

            // Keys are the tool keys created in InitializeComponent. A key not listed, or
            // ToolSelectAction with its empty case, does nothing.
            switch (e.Tool.Key)
            {
                //
                // File menu toolbar
                //
                case "ToolClose":
                    {
                        Close();
                    }
                    break;
                //
                // Edit menu toolbar & Object menu toolbar
                //
                case "ToolUndo":
                    {
                        Undo();
                        UpdateMenusAndToolbars();
                    }
                    break;
                case "ToolReDo":
                    {
                        Redo();
                        UpdateMenusAndToolbars();
                    }
                    break;
                case "ToolCut":
                    {
                        CutSelected();
                        UpdateMenusAndToolbars();
                    }
                    break;
                case "ToolCopy":
                    {
                        CopySelected();
                        UpdateMenusAndToolbars();
                    }
                    break;
                case "ToolPaste":
                    {
                        PasteToSelected();
                        UpdateMenusAndToolbars();
                    }
                    break;
                case "ToolDelete":
                    {
                        DeleteSelected();
                        UpdateMenusAndToolbars();
                    }
                    break;

                case "ToolRenameObject":
                    {
                        RenameSelectedObject();
                        UpdateMenusAndToolbars();
                    }
                    break;
                //
                // Object menu toolbar
                //
                case "ToolDefineNewTestObject":
                    {
                        DefineNewTestObject();
                        UpdateMenusAndToolbars();
                    }
                    break;
                //
                // Search menu toolbar
                //
                case "ToolFind":
                    {
                        LaunchFindDlg();
                    }
                    break;
                //
                // Tools menu toolbar
                //

                case "ToolAddObjects":
                    {
                        AddObjects();
                    }
                    break;
                case "ToolHighlightObjectInAUT":
                    {
                        HighlightActiveObject();
                    }
                    break;
                case "ToolShowObjectFromAUT":
                    {
                        SelectObjectByApplicationObject();
                    }
                    break;
                case "ToolOpenObjectSpy":
                    {
                        LaunchObjectSpyDlg(this.Handle);
                    }
                    break;
                case "ToolExport":
                    {
                        ExportLocalRepository(false);
                    }
                    break;
                case "ToolExportAndReplace":
                    {
                        ExportLocalRepository(true);
                    }
                    break;
                case "WebServicesAddObjectsTool":
                    {
                        WebServicesLearnObject();
                    }
                    break;
                case "AssociationAdminTool":
                    {
                        // Modal dialog for administering the action's repository associations,
                        // given the current rack.
                        ActionSorsAdminFrm dlg = new ActionSorsAdminFrm (m_Rack, "");
                        dlg.ShowDialog (this);
                    }
                    break;
                case "ToolSelectAction":
                    {
                    }
                    break;

                case "ViewModeTool":
                    {
                        HandleViewMode();
                    }break;
                case "OREHelpTool":
                    {
                        ShowHelp();
                    }break;
                case "CopyToLocal" :
                {
                    orTreeControl.CopyToLocal();
                    UpdateMenusAndToolbars();
                    break;
                }
                case "ToolUpdateFromApplication":
                    {
                        // Handle passed as parent window for the update operation. The toolbars
                        // are refreshed afterwards because the selected object may have changed.
                        UpdateObjectFromAUT(this.Handle.ToInt32() );
                        UpdateMenusAndToolbars();
                    }
                    break;
            }
        }




        /*
         * FillFilterCombo()
         * -----------------
         * Fills the filter combo box with relevant information.
         * The parameter is the old value of the filter, not the new one.
         */
        private void FillFilterCombo(int iOldFilterIndex)
        {

            // Rebuilds the list: All at index 0, Local at index 1 unless in AA mode, then one item
            // per repository. Example, not in AA mode: ListRepositories returns "", "a\x.tsr" and
            // "b\y.tsr", giving All, Local, x.tsr, y.tsr.
            try
            {
                
                m_SorFilterCombo.ValueList.ValueListItems.Clear();
                
                // Add the fixed items to the combo list
                string strAllObjects = m_StringRC.GetString("ALL_OBJECTS");
                ValueListItem item = m_SorFilterCombo.ValueList.ValueListItems.Add(strAllObjects);
                ComboItemInfoStrct itemInfo = new ComboItemInfoStrct("AllObjectsTag", "AllObjectsTag");
                item.Tag = itemInfo;
                item.Appearance.Image = (Image)m_StringRC.GetObject("object_repository.gif");
                
                if (m_bInAAMode == false)
                {
                    string strLocalObjects = m_StringRC.GetString("LOCAL_OBJECTS");
                    item = m_SorFilterCombo.ValueList.ValueListItems.Add(strLocalObjects);
                    itemInfo = new ComboItemInfoStrct("LocalObjectsTag", "LocalObjectsTag");
                    item.Tag = itemInfo;
                    item.Appearance.Image = (Image)m_StringRC.GetObject("local_rep.gif");
                }

                string[] strRepList = null;
                // A direct cast: an object manager without IObjectManagerEx throws into the outer
                // catch. A null m_ObjMgr gives a null list and the early return below.
                ObjectManagerLib.IObjectManagerEx spOMEx = (ObjectManagerLib.IObjectManagerEx) m_ObjMgr;
                if (spOMEx != null)
                {
                    strRepList = spOMEx.ListRepositories();
                }

                if (strRepList == null)
                {
                    // Returning here skips the selection block below, so only the fixed items
                    // remain and the selection is not reset.
                    return;
                }

                for (int i = 1;i < strRepList.Length; i++) // List[0] is ""
                {
                    string sVPath = strRepList[i];
                    string sUIPath = sVPath;

                    try
                    {
                        if (m_pQTFileDB != null)
                        {
                            // If the display string cannot be obtained, the virtual path itself is
                            // kept as the display path.
                            sUIPath = m_pQTFileDB.GetUIStringFromVPath(sVPath);
                        }
                    }
                    catch (System.Exception) {}
                    // The item shows only the file-name part of the virtual path. For example,
                    // "a\x.tsr" is shown as x.tsr.
                    FileInfo fileInfo = new FileInfo(sVPath);
                    item = m_SorFilterCombo.ValueList.ValueListItems.Add(fileInfo.Name);
                    // Keeps both paths. The value-changed handler filters the tree by the virtual
                    // path and shows the display path as the tooltip.
                    itemInfo = new ComboItemInfoStrct(sUIPath, sVPath);
                    item.Tag = itemInfo;
                    item.Appearance.Image = (Image)m_StringRC.GetObject("filter_rep.gif");
                }

                // Selecting under m_bIgnoreEvents keeps ToolValueChanged from rebuilding the tree,
                // so callers build the tree themselves, and the filter state of the selected item
                // is set here. Index 1 is kept only while it still means Local Objects, and AA mode
                // removes that item.
                m_bIgnoreEvents = true;
                this.m_bIsInSpecficSORFilter = false;
                if ((iOldFilterIndex == 1) && (m_bInAAMode == false))
                {
                    m_SorFilterCombo.SelectedIndex = 1;
                    m_SorFilterCombo.SharedProps.ToolTipText = this.m_StringRC.GetString("LOCAL_REPOSITORY");
                }
                else
                {
                    m_SorFilterCombo.SelectedIndex = 0;
                    m_SorFilterCombo.SharedProps.ToolTipText = this.m_StringRC.GetString("ALL_REPOSITORIES");
                }
                m_bIgnoreEvents = false;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Lets the user point at an object in the application under test and selects the matching
        /// repository node. Every COM step that fails ends the method silently; an object that is
        /// not found is reported with a message.
        /// </summary>
        private void SelectObjectByApplicationObject()
        {
            ObjectSelectionLib.StepObjectSelection selObj = null;
            try
            {
                selObj = new ObjectSelectionLib.StepObjectSelectionClass();
            }
            catch (System.Exception)
            {
                return;
            }

            ObjectSelectionLib.IObjectRackClient client = null;
            try
            {
                client = (ObjectSelectionLib.IObjectRackClient) selObj;
            }
            catch (System.Exception)
            {
                return;
            }

            ObjectSelectionLib.IObjectRack rack = null;
            try
            {
                // Wraps the raw rack pointer so it can be handed to the selection object. It is
                // detached and released once the pick is over.
                rack = (ObjectSelectionLib.IObjectRack)Marshal.GetObjectForIUnknown(this.m_Rack);
            }
            catch (System.Exception)
            {
                return;
            }

            client.SetRack(rack);

            object selObject = null;

            try
            {
                ((ObjectSelectionLib.IObjectSelection2) selObj).SetHelp(CS_HelpID.CS_HelpID.CS_SELECT_OBJECT);
                ((ObjectSelectionLib.IObjectSelection2) selObj).SimpleGetPointedObject(this.Handle.ToInt32(), ref selObject);
            }
            catch (System.Exception)
            {
            }
            
            // The selection object is detached from the rack before the rack wrapper is released,
            // whatever the pick returned.
            client.SetRack((ObjectSelectionLib.IObjectRack)null);
            if (Marshal.IsComObject(rack)) Marshal.ReleaseComObject(rack);

            // Stays null when the pick call failed or returned nothing, and then nothing is
            // selected.
            if (null == selObject)
            {
                return;
            }

            ObjectManagerLib.IObjectManager2 spObjectManager = null;
            try
            {
                spObjectManager = (ObjectManagerLib.IObjectManager2) this.m_ObjMgr;
            }
            catch (System.Exception)
            {
                return;
            }

            bool bExist;
            try
            {
                // Checks the picked object against the whole object manager before trying to
                // select a tree node. Both a miss here and a failed SelectNode show the same
                // not-found message.
                bExist = spObjectManager.Exist2(selObject, null, 0);
                if (!bExist)
                {
                    string strErrMsg = m_StringRC.GetString("OBJECT_NOT_FOUND");
                    string strCaption = m_StringRC.GetString("IDS_TITLE");
                    MessageBox.Show(this, strErrMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (System.Exception)
            {
                return;
            }

            ObjectManagerLib.IObjectManagerClient spOMC = null;
            try
            {
                spOMC = (ObjectManagerLib.IObjectManagerClient) selObject;
            }
            catch (System.Exception)
            {
                return;
            }

            if (null == spOMC)	return;
            // The object's full path is the key SelectNode looks up. It can still fail if the
            // current filter hides that node.
            bool bNodeSelected = this.orTreeControl.SelectNode(spOMC.FullPath);
            if (!bNodeSelected)
            {
                string strErrMsg = m_StringRC.GetString("OBJECT_NOT_FOUND");
                string strCaption = m_StringRC.GetString("IDS_TITLE");
                MessageBox.Show(this, strErrMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ultraToolbarsMngr_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling stops the toolbar list drop-down from opening, so users cannot show or
            // hide toolbars from it.
            e.Cancel = true;
        }

        private void QTRepositoryForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Captured before any resizing so HandleViewMode and SetActionLabel can restore
                // the designed values.
                this.m_OriginalMimimumSize = this.MinimumSize;
                this.m_ActionsLabelWidth = this.ActionLabel.Width;

                // Advises the application and frame events and obtains the file database. Its
                // failure is not checked, so Load goes on without them.
                GetQTAppAndFileDB();

                Guid containerGuid = Marshal.GenerateGuidForType(
                    typeof(ActionInterfacesWrapperLib.ITestComponentContainer));

                this.m_testComponentContainer = null;

                TestObjectPropsGridLib.IObjectRack rack = null;
                try
                {
                    // m_Rack must already hold a rack pointer when the form loads. With
                    // IntPtr.Zero the wrapper call throws, and Load returns before combos, bounds
                    // and event hooks are set.
                    rack = (TestObjectPropsGridLib.IObjectRack)Marshal.GetObjectForIUnknown(this.m_Rack);
            
                    this.m_testComponentContainer = 
                        (ActionInterfacesWrapperLib.ITestComponentContainer) rack.GetObject("ActiveFlow", 
                                                                ref containerGuid);
                }
                catch (System.Exception)
                {
                    return;
                }
                finally
                {
                    if (null != rack)
                    {
                        if (Marshal.IsComObject(rack)) Marshal.ReleaseComObject(rack);
                    }
                }

                // Selects the requested action when the container has it, otherwise the active
                // one. Selecting loads that action's tree through SelectedIndexChanged.
                LoadComboWithTestActions(this.m_strInitialAction);
                FillFilterCombo(0);			
                HandleWebServicesLearnMenu();
                // Bounds come from the saved settings, or from the defaults of a new SettingsObj.
                this.SetBounds(this.m_Settings.xLocation, this.m_Settings.yLocation, this.m_Settings.Width, this.m_Settings.Height);
                ultraToolbarsMngr.Style = ToolbarStyle.OfficeXP;
                ultraToolbarsMngr.BeforeShortcutKeyProcessed += new Infragistics.Win.UltraWinToolbars.BeforeShortcutKeyProcessedEventHandler(ultraToolbarsMngr_BeforeShortcutKeyProcessed);
                orTreeControl.PostNodeModified +=new ORTreeControl.PostNodeModifiedHandler(orTreeControl_PostNodeModified);
                // Example: with 4 filter items and an initial selection of 3, index 3 is selected
                // and, since events are not being ignored, the filtered tree is built. Values 0,
                // negative, or 4 and above are ignored.
                if (this.m_nInitialSORSelection > 0 && this.m_nInitialSORSelection < m_SorFilterCombo.ValueList.ValueListItems.Count)
                {
                    this.m_SorFilterCombo.SelectedIndex = this.m_nInitialSORSelection;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The web services tool is shown only when the add-in status for "WebServices" has the
        /// ADDIN_USED bit. SaveSettingsObject hides it again before saving the layout.
        /// </summary>
        private void HandleWebServicesLearnMenu()
        {
            // Check if we should also add the Web Service Add Object button to the toolbar
            try
            {
                ExposeInterfacesLib.IObjectRack rack = 
                    (ExposeInterfacesLib.IObjectRack)Marshal.GetObjectForIUnknown(m_Rack);
                bool bHasAddin = false;
                try
                {
                    Guid addinManagerObjGuid = Marshal.GenerateGuidForType(typeof(AddinManagerLib.IAddInMgrObj));
                    AddinManagerLib.IAddInMgrObj pAddinMgrObj = (AddinManagerLib.IAddInMgrObj) rack.GetObject("AddIn Manager", ref addinManagerObjGuid);
                    string bsAddInName = "WebServices";
                    int plAddInInfo = pAddinMgrObj.get_AddInInfo(bsAddInName);
                    if (Marshal.IsComObject(pAddinMgrObj)) Marshal.ReleaseComObject(pAddinMgrObj);
                    AddinManagerLib.tagAddInStatus addinStatus = (AddinManagerLib.tagAddInStatus) plAddInInfo;
                    // The status is a set of flags, so only the one bit is tested.
                    if ((addinStatus & AddinManagerLib.tagAddInStatus.ADDIN_USED) > 0)
                    {
                        bHasAddin = true;
                    }
                }
                catch (System.Exception) {}
                if (rack != null)
                {
                    if (Marshal.IsComObject(rack)) Marshal.ReleaseComObject(rack);
                }
                if (bHasAddin)
                {
                    try
                    {
                        Infragistics.Win.UltraWinToolbars.ButtonTool serviceTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)(this.ultraToolbarsMngr.Tools["WebServicesAddObjectsTool"]);
                        serviceTool.SharedProps.Visible = true;
                    }
                    catch (System.Exception) {}
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Picks the label and combo visibility for the document. AA shows the application-area
        /// label and forces read-only; a business component shows its label; any other document
        /// shows the action combo. When the combo is hidden, the label spans the tree panel.
        /// </summary>
        private void SetActionLabel()
        {
            // Change action label to indicate AA or BC
            m_bInBCorAAMode = Dorvevia.QTP.NetUtils.QTApplication.GetCurrentDocumentType() == Dorvevia.QTP.NetUtils.QTApplication.eQTDocumentType.QT_DOCTYPE_BUSINESS_COMP;
            m_bInAAMode = Dorvevia.QTP.NetUtils.QTApplication.GetIsTemplate();
            if (m_bInAAMode)
            {
                ActionCombo.Visible = false;
                ActionLabel.Text = this.m_StringRC.GetString("APPLICATION_AREA");
                ActionLabel.Width = TreePanel.Width;
                DoReadOnly(true);
            }
            else if (m_bInBCorAAMode)
            {
                ActionCombo.Visible = false;
                ActionLabel.Text = this.m_StringRC.GetString("BUSINESS_COMPONENT");
                ActionLabel.Width = TreePanel.Width;
            }
            else
            {
                ActionCombo.Visible = true;
                ActionLabel.Text = this.m_StringRC.GetString("ACTION");
                ActionLabel.Width = m_ActionsLabelWidth;
            }
        }

        private void LoadComboWithTestActions()
        {
            LoadComboWithTestActions(null);
        }

        private void LoadComboWithTestActions(string strSelectAction)
        {
            try
            {
                // Without a container there is nothing to list, and the combo keeps its old
                // entries.
                if (null == this.m_testComponentContainer)
                {
                    return;
                }

                SetActionLabel();

                int nCount = 0;
                try
                {
                    this.m_testComponentContainer.GetComponentCount(ref nCount);
                }
                catch (System.Exception)
                {
                    return;
                }

                ActionCombo.Items.Clear();

                // Components are listed from index 1, so component 0 never appears. Example: a
                // count of 3 lists components 1 and 2.
                for (int i = 1; i < nCount; i++)
                {
                    ActionInterfacesWrapperLib.ITestComponent spTestComponent = null;
                    this.m_testComponentContainer.GetComponent(i, ref spTestComponent);

                    string strActionName = spTestComponent.Name;
                    ActionCombo.Items.Add(strActionName);
                    if (Marshal.IsComObject(spTestComponent)) Marshal.ReleaseComObject(spTestComponent);
                }

                // The requested name is used only when it is in the list. Otherwise the
                // container's active component is selected. Either way, setting SelectedItem fires
                // SelectedIndexChanged and loads that action.
                if (strSelectAction == null || !ActionCombo.Items.Contains(strSelectAction))
                {
                    string strActiveAction = "";
                    this.m_testComponentContainer.GeActiveComponentName(ref strActiveAction);
                    ActionCombo.SelectedItem = strActiveAction;
                }
                else
                {
                    ActionCombo.SelectedItem = strSelectAction;
                }

                // advice connection point
                IConnectionPointContainer cpc =
                    (IConnectionPointContainer)this.m_testComponentContainer;
                // Flow events are advised on every call and the new cookie is stored.
                // OnPreOpenTest unadvises them before the next test loads.
                Guid guidEvent = typeof(FlowIfsLib._DActionsEvents).GUID;
                cpc.FindConnectionPoint(ref guidEvent, out this.m_FlowConnectionPoint);
                this.m_FlowConnectionPoint.Advise(this, out this.m_FlowdwCookie);

                UpdateMenusAndToolbars();

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Loads the action chosen in the combo: it switches the component event sink, hands the
        /// action's object manager to the tree and recomputes read-only state. iOldFilterIndex
        /// decides whether the Local filter is kept.
        /// </summary>
        private void SelectedIndexChangedHelper(int iOldFilterIndex)
        {
            try
            {
                string strSelectedActionName = (string)ActionCombo.SelectedItem;
                // Get the this.m_testComponentContainer
                if (null == this.m_testComponentContainer)
                {
                    return;
                }

                ActionInterfacesWrapperLib.ITestComponent spTestComponent = null;
                try
                {
                    // Looked up by name. On failure the previously loaded action, its sink and its
                    // tree stay in place.
                    this.m_testComponentContainer.GetComponent(strSelectedActionName, ref spTestComponent);
                }
                catch (System.Exception)
                {
                    return;
                }

                // release the old ITestComponent object
                if (null != this.m_currentSelectedAction)
                {
                    if (Marshal.IsComObject(this.m_currentSelectedAction)) Marshal.ReleaseComObject(this.m_currentSelectedAction);
                    if (this.m_ComponentdwCookie != 0)
                    {
                        this.m_ComponentConnectionPoint.Unadvise(this.m_ComponentdwCookie);
                        this.m_ComponentdwCookie = 0;
                    }
                    if (Marshal.IsComObject(m_ComponentConnectionPoint)) Marshal.ReleaseComObject(m_ComponentConnectionPoint);
                }
                this.m_currentSelectedAction = spTestComponent;

                IConnectionPointContainer cpc = (IConnectionPointContainer)this.m_currentSelectedAction;
                Guid guidEvent = typeof(ActionInterfacesWrapperLib._DTestComponentEvents).GUID;
                cpc.FindConnectionPoint(ref guidEvent, out m_ComponentConnectionPoint);
                m_ComponentConnectionPoint.Advise(this, out m_ComponentdwCookie);

                ActionInterfacesWrapperLib.IAction spAction = (ActionInterfacesWrapperLib.IAction) this.m_currentSelectedAction;
                ObjectManagerLib.IObjectManager spObjMgr = (ObjectManagerLib.IObjectManager) spAction.ObjectManager;
                orTreeControl.ReleaseOM();
                this.m_ObjMgr = spObjMgr;
                if (this.m_ObjMgr != null)
                {
                    // If the Local filter was chosen and AA mode is off, the tree is rebuilt
                    // filtered to local objects, matching the Local branch of the filter handler.
                    // Otherwise the full tree is built.
                    if ((iOldFilterIndex == 1) && (m_bInAAMode == false))
                    {
                        orTreeControl.SetOMMAndOM(this.m_ObjMgr);
                        orTreeControl.BuildFilteredTree("");
                    }
                    else
                    {
                        orTreeControl.BuildTreeFromOM(this.m_ObjMgr, true);
                    }
                    // Cut and copy state belongs to the previous action's tree, so it is cleared.
                    orTreeControl.ResetCopyPasteMembers();

                    AdviseUNDOMngrEvents(this.m_ObjMgr);
                }
                // Needs m_currentSelectedAction and m_ObjMgr set above. It sets the title and the
                // read-only state for the new action.
                SetReadOnlyMode(iOldFilterIndex);
                UpdateMenusAndToolbars();
            }
            catch (System.Exception)
            {
            }
        }
        private void AddObjects()
        {
            IntPtr hwnd = (m_hwndOwner != IntPtr.Zero) ? m_hwndOwner : this.Handle;
            // DoLearn reports whether any objects were added. Under a specific repository filter,
            // new objects may not show, so the user is offered a switch to All.
            bool bObjectsAdded = DoLearn(hwnd);
            if (m_bIsInSpecficSORFilter)
            {
                if (bObjectsAdded)
                {
                    HandleAddObjectsInFilter();
                }
            }
            UpdateMenusAndToolbars();
        }

        /// <summary>
        /// Index 1 means Local only when not in AA mode, where that item exists. The read-only
        /// suffix is appended by UpdateFormTitle afterwards.
        /// </summary>
        private void SetReadOnlyMode(int iFilterIndex)
        {
            if ((iFilterIndex == 1) && (m_bInAAMode == false))
            {
                this.Text = m_StringRC.GetString("TITLE_LOCAL_REPOSITORY");
            }
            else
            {
                this.Text = m_StringRC.GetString("TITLE_ALL_REPOSITORIES");
            }

            ObjectManagerLib.IObjectManager5 spObjectManager5 = (ObjectManagerLib.IObjectManager5)m_ObjMgr;
            int bIsOMReadOnly = spObjectManager5.ReadOnly;

            int bIsExternal = this.m_currentSelectedAction.IsExternal;
            // Example: IsExternal 1, object manager ReadOnly 0, not from an external find gives a
            // read-only action, so the title gets the suffix and the base form turns read-only.
            this.m_bIsCurrentActionOMReadOnly = ((bIsExternal == 1) || (bIsOMReadOnly == 1) || this.m_bIsUpFromExternalFind);

            UpdateFormTitle();

            base.ReadOnly = this.m_bIsCurrentActionOMReadOnly || m_bForceReadOnly;
        }

        private void ActionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Read before FillFilterCombo resets the filter. Local stays selected across action
            // changes, while any specific repository falls back to All.
            int iOldFilterIndex = this.m_SorFilterCombo.SelectedIndex;
            SelectedIndexChangedHelper(iOldFilterIndex);
            FillFilterCombo(iOldFilterIndex);
        }

        public override void CopySelected()
        {
            // When the repository source text box has focus, Copy copies its text, not the
            // selected tree objects.
            if (this.RepositorySourcetextBox.Focused)
            {
                RepositorySourcetextBox.Copy();
            }
            else
            {
                base.CopySelected();
            }
        }
        /// <summary>
        /// Copy to Local is allowed in a writable repository with a non-root selection and no
        /// specific filter, and only when at least one selected node is shared. Example: three
        /// selected nodes with one IsShared of 1 returns true.
        /// </summary>
        protected bool CanCopyToLocal()
        {
            if(m_bReadOnly)
                return false;
            SelectedNodesCollection selNodes = this.orTreeControl.ultraTree.SelectedNodes;
            if (selNodes.Count == 0 || orTreeControl.IsRootNodeSelected())
                return false;
            if (m_bIsInSpecficSORFilter)
                return false;
            for (int i = 0; i < selNodes.Count; i++)
            {
                ObjectManagerLib.TestObjectSkeletonEx nodeData = (ObjectManagerLib.TestObjectSkeletonEx) selNodes[i].DataKey;
                if (nodeData.IsShared == 1)
                    return true;
            }
            return false;
        }

        protected override void ORTreeControl_PostNodeSelected(string ItemPath, string logicalName, bool bShadowNode)
        {
            try
            {
                base.ORTreeControl_PostNodeSelected(ItemPath, logicalName, bShadowNode);
                // Shadow nodes hide the repository source label and text box. Every other node
                // shows them.
                if (bShadowNode || m_bCurrNodeIsShadow)
                {
                    RepLabel.Hide();
                    RepositorySourcetextBox.Hide();
                }
                else
                {
                    RepositorySourcetextBox.Show();
                    RepLabel.Show();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Applies the node's read-only flag to the property editors and shows which repository
        /// holds the node. Under a specific filter the combo tooltip is shown, which already holds
        /// that repository's display path.
        /// </summary>
        private void orTreeControl_PostNodeSelectedInQTEx(bool bNodeReadOnly, string ORPath)
        {
            try
            {
                this.axTOPropsGridCtrl.ReadOnly = bNodeReadOnly;
                this.axCheckpointUI.ReadOnly = bNodeReadOnly;
                NameTextBox.ReadOnly = bNodeReadOnly;
                string uiPath = ORPath;
                if (m_bIsInSpecficSORFilter)
                {
                    uiPath = this.m_SorFilterCombo.SharedProps.ToolTipText;
                }
                else if (m_pQTFileDB != null && ORPath != "" && ORPath != m_StringRC.GetString("LOCAL"))
                {
                    try
                    {
                        uiPath = m_pQTFileDB.GetUIStringFromVPath(ORPath);
                    }
                    catch(System.Exception) {}
                
                }
                RepositorySourcetextBox.Text = uiPath;
                repositorySourcetoolTip.SetToolTip(RepositorySourcetextBox, RepositorySourcetextBox.Text);
                this.m_bCurrentNodeReadOnly = bNodeReadOnly;
                UpdateMenusAndToolbars();
            }
            catch (System.Exception)
            {
            }
        }

	    /// <summary>
	    /// Takes effect when Load runs, so it is meant to be called before the form is shown. A
	    /// null or empty name keeps any previously set action.
	    /// </summary>
	    public void SetInitActionAndSOR(string strInitialAction, int nInitialSOR)
	    {
		    if (strInitialAction != null && strInitialAction.Length > 0)
		    {
			    this.m_strInitialAction = strInitialAction;
		    }
		    this.m_nInitialSORSelection = nInitialSOR;
	    }

        /// <summary>
        /// Tears down in order: it writes the "TestOptions" flag through the rack, closes the find
        /// dialog, clears the owner, saves settings, unadvises and releases every connection point
        /// and COM object, then clears the rack. Unadvise comes before release, and cookies are
        /// checked first.
        /// </summary>
        private void QTRepositoryForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                    if (m_Rack != System.IntPtr.Zero)
                    {
                        TestObjectPropsGridLib.IObjectRack rack = (TestObjectPropsGridLib.IObjectRack)Marshal.GetObjectForIUnknown(m_Rack);
                        MicSetObjLib.IScriptSetting setting = null;
                        string SETTINGNAME = "TestOptions";
                        Guid settingsGuid = Marshal.GenerateGuidForType(typeof(MicSetObjLib.IScriptSetting));
                        try
                        {
                            setting = (MicSetObjLib.IScriptSetting) rack.GetObject(SETTINGNAME,
                                ref settingsGuid);
                        }
                        catch
                        {
                        }
                        if (setting != null)
                        {
                            // The value 0 is written under the name IsORQTUILaunched in the script
                            // setting.
                            object var = 0;
                            setting.SetValueByName("", "IsORQTUILaunched", ref var, 0, 1, 0,
                                MicSetObjLib.tagPersistTypes.persistIfNotDefaultValue, 0);
                        }
                        if (Marshal.IsComObject(rack)) Marshal.ReleaseComObject(rack);
                    }
                if(m_findDlg != null)
                {
                    m_findDlg.Close();
                }
                // Clears the owner window before the form goes away.
                this.SetOwner(IntPtr.Zero);
                SaveSettingsObject();
                if (null != this.m_AppConnectionPoint)
                {
                    if (0 != this.m_AppdwCookie)
                    {
                        this.m_AppConnectionPoint.Unadvise(this.m_AppdwCookie);
                    }
                    if (Marshal.IsComObject(this.m_AppConnectionPoint)) Marshal.ReleaseComObject(this.m_AppConnectionPoint);
                    this.m_AppConnectionPoint = null;
                }
                if (null != this.m_FrameConnectionPoint)
                {
                    if (0 != this.m_FramedwCookie)
                    {
                        this.m_FrameConnectionPoint.Unadvise(this.m_FramedwCookie);
                    }
                    if (Marshal.IsComObject(this.m_FrameConnectionPoint)) Marshal.ReleaseComObject(this.m_FrameConnectionPoint);
                    this.m_FrameConnectionPoint = null;
                }
                if (null != this.m_FlowConnectionPoint)
                {
                    if (0 != this.m_FlowdwCookie)
                    {
                        this.m_FlowConnectionPoint.Unadvise(this.m_FlowdwCookie);
                    }
                    if (Marshal.IsComObject(this.m_FlowConnectionPoint)) Marshal.ReleaseComObject(this.m_FlowConnectionPoint);
                    this.m_FlowConnectionPoint = null;
                }
                // The component cookie is checked apart from the connection point, because the
                // cookie can be 0 while the connection point is still held.
                if (0 != this.m_ComponentdwCookie)
                {
                    this.m_ComponentConnectionPoint.Unadvise(this.m_ComponentdwCookie);
                    this.m_ComponentdwCookie = 0;
                }
                if (null != this.m_ComponentConnectionPoint)
                {
                    if (Marshal.IsComObject(this.m_ComponentConnectionPoint)) Marshal.ReleaseComObject(this.m_ComponentConnectionPoint);
                    this.m_ComponentConnectionPoint = null;
                }
                if (null != this.m_testComponentContainer)
                {
                    if (Marshal.IsComObject(this.m_testComponentContainer)) Marshal.ReleaseComObject(this.m_testComponentContainer);
                    this.m_testComponentContainer = null;
                }
                if (null != this.m_pQTFileDB)
                {
                    if (Marshal.IsComObject(this.m_pQTFileDB)) Marshal.ReleaseComObject(this.m_pQTFileDB);
                    this.m_pQTFileDB = null;
                }
                if (null != this.m_currentSelectedAction)
                {
                    if (Marshal.IsComObject(this.m_currentSelectedAction)) Marshal.ReleaseComObject(this.m_currentSelectedAction);
                    this.m_currentSelectedAction = null;
                }
                m_Rack = IntPtr.Zero;
                orTreeControl.SetRack(IntPtr.Zero);
            }
            catch (System.Exception)
            {
            }
        }


        private void ultraToolbarsMngr_BeforeShortcutKeyProcessed(object sender, Infragistics.Win.UltraWinToolbars.BeforeShortcutKeyProcessedEventArgs e)
        {
            // Ctrl+F, Ctrl+Y and Ctrl+Z are always cancelled here because the message hook runs
            // them. Any other shortcut is cancelled only when CanIgnoreShortcut says the focused
            // control should keep it.
            switch (e.Tool.ShortcutResolved)
            {
                case Shortcut.CtrlF:	// Find
                case Shortcut.CtrlY:
                case Shortcut.CtrlZ:
                    e.Cancel = true;
                    break;
                default:
                    if (CanIgnoreShortcut(e.Tool.ShortcutResolved))
                    {
                        e.Cancel = true;
                    }
                    break;
            }
        }
        public void EnableWindow(bool bEnable)
        {
            QTRepositoryForm.EnableWindow(this.Handle.ToInt32(), bEnable ? 1 : 0);
        }

	    /// <summary>
	    /// The forced flag persists, and SetReadOnlyMode ORs it in on every action change until
	    /// DoReadOnly(false) clears it.
	    /// </summary>
	    public void DoReadOnly(bool bReadOnly)
	    {
            m_bForceReadOnly = bReadOnly;
            base.ReadOnly = bReadOnly;
		    UpdateMenusAndToolbars();
		    base.UpdateUI();
	    }

	    /// <summary>
	    /// Recomputes read-only with filter index 0, so the title resets to All. An action must
	    /// already be loaded, since SetReadOnlyMode uses m_ObjMgr and m_currentSelectedAction
	    /// without null checks, and nothing here catches.
	    /// </summary>
	    public void SetUpFromExternalFind(bool bIsUpFromExternalFind)
	    {
		    this.m_bIsUpFromExternalFind = bIsUpFromExternalFind;
		    SetReadOnlyMode(0);
	    }

	    public void DoMove(int x, int y)
	    {
		    this.Location = new Point(x,y);
	    }

	    /// <summary>
	    /// Builds a search over logical name, class, property name and value and runs it in the
	    /// tree. An empty class gives an empty class list. The error message and warning flag from
	    /// DoFind are not passed back to the caller.
	    /// </summary>
	    public bool Find(string LogicalName, string MicClass, string propertyName, string propertyValue, bool bMatchCase, bool bMatchWholeWord,
            bool bIgnoreMe)
	    {
		    ArrayList sFindMicClassArr = new ArrayList(1);
		    if(MicClass != null && MicClass.Length > 0)
		    {
			    sFindMicClassArr.Add(MicClass);
		    }
		    FindData Find = new FindData();
		    Find.m_sFindPropName = propertyName;
		    Find.m_sFindPropValue = propertyValue;
		    Find.m_sFindLogicalName = LogicalName;
		    Find.m_FindMicClassArr = sFindMicClassArr;			
		    Find.m_bMatchCase = bMatchCase;
		    Find.m_bMatchWholeWord = bMatchWholeWord;
		    orTreeControl.m_FindData = Find;
		    string strErrorMsg = null;
		    bool bErrorIsJustWarning = false;
		    return orTreeControl.DoFind(bIgnoreMe, ref strErrorMsg, ref bErrorIsJustWarning);
	    }

	    public int SetOwner(IntPtr HwndofOwner)
	    {
		    this.m_hwndOwner = HwndofOwner;
		    // Returns the owner that SetWindowLong reports as the previous value.
		    return QTRepositoryForm.SetWindowLongA(this.Handle.ToInt32(), GWL_HWNDPARENT, HwndofOwner.ToInt32());
	    }

        private void QTRepositoryForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
                ShowHelp();
        }

        private void ShowHelp()
        {
            LaunchQTHelp.ShowHelp(CS_HelpID.CS_HelpID.CS_ORM_OR_Window, CS_HelpID.CS_HelpID.DEFAULT_HELP_FILE, "");
        }
        /// <summary>
        /// New test objects need a selection. The root always qualifies; any other node qualifies
        /// only when the last selected node was not read-only. A failing query gives false.
        /// </summary>
        private bool CanDefineNewTestObject()
        {
            try
            {
                if (!orTreeControl.IsObjectSelected())
                {
                    return false;
                }

                if (orTreeControl.IsRootNodeSelected())
                {
                    return true;
                }

                return (!m_bCurrentNodeReadOnly);
            }
            catch(System.Exception)
            {
                return false;
            }
        }

        private void DefineNewTestObject()
        {		
            try
            {
                object activeObjSpy = GetActiveObject();
                // The base-form flag is raised while the modal dialog is open and lowered after it
                // closes. The active object passed in is released once the dialog has returned.
                AddNewObjectForm objSpy = new AddNewObjectForm(tagParamUsage.paramUsageIn, 1);
                objSpy.Init(m_Rack, this.m_ObjMgr, activeObjSpy);
                m_bIgnoreFrameEnableEvent = true;
                objSpy.StartPosition = FormStartPosition.CenterParent;
                objSpy.ShowDialog(this);
                // Under a specific filter, newly defined objects may be hidden, so the user is
                // offered the All view.
                if (objSpy.ObjectsAdded && m_bIsInSpecficSORFilter)
                {
                    HandleAddObjectsInFilter();
                }
                m_bIgnoreFrameEnableEvent = false;

                if(activeObjSpy != null)
                {
                    if (Marshal.IsComObject(activeObjSpy)) Marshal.ReleaseComObject(activeObjSpy);
                }
                objSpy.Owner = null;
            }
            catch(System.Exception)
            {
            }
            return;
        }

        private void HandleAddObjectsInFilter()
        {
            // Answering Yes selects index 0, which fires the filter handler and rebuilds the full
            // tree.
            string strMessage = this.m_StringRC.GetString("CHANGE_FILTER_AFTER_ADD_OBJECTS");
            string strCaption = this.m_StringRC.GetString("IDS_TITLE");
            System.Windows.Forms.DialogResult ANS = System.Windows.Forms.MessageBox.Show(this, strMessage, strCaption,
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (ANS == System.Windows.Forms.DialogResult.Yes)
            {
                m_SorFilterCombo.SelectedIndex = 0;
            }
        }

        /*
         * GetQTAppAndFileDB()
         * ----------------------
         * This function connects to the Dorvevia.QTApplicationImpl COM class using the COM mechanism.
         * Even if called from a non .NET enviroment this class will be cast into its .NET proxy so we 
         *		may call its methods.
         * In addition we receive pointers to some QTP interfaces that we may need in order to
         *		interact with the environment.
         */
        private bool GetQTAppAndFileDB()
        {

            IQTApplication pQtApp= null;
            try
            {
                object comObj = Microsoft.VisualBasic.Interaction.CreateObject("Dorvevia.QTApplicationImpl", "");
                pQtApp = (QTApplicationObjLib.IQTApplication) comObj;
                // Both application and frame events are advised on the same connection point
                // container. The connection points and cookies are kept for the Closing handler,
                // while the application wrapper is released in finally.
                IConnectionPointContainer cpc = (IConnectionPointContainer)pQtApp;
	            Guid guidEvent = typeof(QTApplicationObjLib._IQTApplicationEvents).GUID;
	            cpc.FindConnectionPoint(ref guidEvent, out this.m_AppConnectionPoint);
	            this.m_AppConnectionPoint.Advise(this, out this.m_AppdwCookie);
                Guid guidFrameEvent = typeof(QTApplicationObjLib._IQTFrameEvents).GUID;
                cpc.FindConnectionPoint(ref guidFrameEvent, out this.m_FrameConnectionPoint);
                this.m_FrameConnectionPoint.Advise(this, out this.m_FramedwCookie);
                m_pQTFileDB = (QTApplicationObjLib.IQTFileDB4) pQtApp.GetAdditionalObject("QTPluginMgrObject");

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                if (null != pQtApp)
                {
                    if (Marshal.IsComObject(pQtApp)) Marshal.ReleaseComObject(pQtApp);
                }
            }
        }

        /// <summary>
        /// Only one find dialog exists. Later calls show the existing dialog, and a closed dialog
        /// is recreated on the next call.
        /// </summary>
        public void LaunchFindDlg()
        {
            try
            {
                if (m_findDlg == null)
                {
                    m_findDlg = new FindReplace(this, m_Rack);
                    m_findDlg.Closed += new EventHandler(this.findDlg_Closed);
                    m_findDlg.Show(this);
                }
                else
                {
                    m_findDlg.Show();
                }
            }
            catch (System.Exception)
            {
            }

        }

        private void findDlg_Closed(object sender, EventArgs e)
        {
            m_findDlg = null;
        }

        private void QTRepositoryForm_VisibleChanged(object sender, EventArgs e)
        {
            if(m_findDlg != null)
            {
                // The find dialog is shown and hidden together with the form.
                m_findDlg.Visible = this.Visible;
            }
        }

        private void ShowExportError(string sReason)
        {
            string sTitle = this.m_StringRC.GetString("IDS_TITLE");
            string sMessage = this.m_StringRC.GetString("IDS_FAIL_EXPORT");

            // A reason, when given, goes on a second line under the fixed failure text.
            if (sReason != null && sReason.Length > 0)
            {
                MessageBox.Show(sMessage + "\n" + sReason , sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(sMessage, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        
        }

        /// <summary>
        /// Example: "[QC-RESOURCE];x" gives true and "C:\a.tsr" gives false. Split always returns
        /// at least one element, so only the first-field comparison decides.
        /// </summary>
        private bool IsExternalResource(string vPath)
        {
            if (vPath == null || vPath.Length <= 0)
            {
                return false;
            }

            string[] Attributes = vPath.Split(';');
            if(Attributes.Length >= 1 && m_cERPrefix == Attributes[0])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when export may proceed. No lock info: a file that is not an external
        /// resource is added to the file database and locked; an external resource skips locking
        /// now and sets bLockERAfterExport. Not locked: it is locked. Any other status fails with a
        /// message chosen by that status.
        /// </summary>
        private bool LockFileForExport(string vPath, bool bIsExternalResource, out bool bLockERAfterExport, out IFileLock FileLock)        
        {
            bLockERAfterExport = false;
            
            FileLock = m_pQTFileDB as IFileLock;
            if (null == FileLock)
            {
                // Without an IFileLock there is no way to lock, so export is refused with no
                // message.
                return false;
            }

            bool bCheckExport = false;


            EFileLockingStatus eStatus = default(EFileLockingStatus);
            FileLockerDetails FileLockerDetails = default(FileLockerDetails);
            try
            {
                FileLock.GetLockDetails(vPath, ref eStatus, ref FileLockerDetails);
            }
            catch (System.Exception e)
            {
                ShowExportError(this.m_StringRC.GetString("IDS_FAIL_EXPORT_REASON") + e.Message);
                return false;
            }

            string strLocalOut = null;
            if (eStatus == EFileLockingStatus.FL_STATUS_NO_INFO)
            {
                // non upload - take care not to upload external resources
                if (!bIsExternalResource)
                {
                    m_pQTFileDB.AddFileEx(vPath, "", 1, UPLOADED_TYPE.UPLTYPE_REPOSITORY, ref strLocalOut);
                }
                else
                {
                    bLockERAfterExport = true;
                }
            }
            else if (eStatus != EFileLockingStatus.FL_STATUS_NOT_LOCKED)
            {
                bCheckExport = true;
            }

            if (!bCheckExport && !bLockERAfterExport)
            {
                try
                {
                    FileLock.Lock(vPath, ref eStatus, ref FileLockerDetails);
                }
                catch (System.Exception e)
                {
                    ShowExportError(this.m_StringRC.GetString("IDS_FAIL_EXPORT_REASON") + e.Message);
                    return false;
                }
            }

            // After a lock attempt, anything but locked-by-me fails. Example: not locked, then
            // Lock reports locked by another user, so the message names that user and machine, and
            // the method returns false.
            if(bCheckExport || (eStatus != EFileLockingStatus.FL_STATUS_LOCKED_BY_ME && !bLockERAfterExport) )
            {
                if(eStatus == EFileLockingStatus.FL_STATUS_LOCKED_BY_OTHER)
                {
                    string strMsg = this.m_StringRC.GetString("IDS_FAIL_EXPORT_LOCKED_BY");
                    string sMessage = string.Format(strMsg, FileLockerDetails.sUser, FileLockerDetails.sMachine);
                    ShowExportError(sMessage);
                }
                else if(eStatus == EFileLockingStatus.FL_STATUS_READ_ONLY)
                {
                    ShowExportError(this.m_StringRC.GetString("IDS_FAIL_EXPORT_TARGET_READ_ONLY"));
                }
                else if (eStatus == EFileLockingStatus.FL_STATUS_LOCKED_BY_ME)
                {
                    ShowExportError(this.m_StringRC.GetString("IDS_FAIL_EXPORT_LOCKED_BY_ME_IN_ORM"));
                }
                else
                {
                    ShowExportError(null);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports the local repository to a user-chosen file. With bReplace it then deletes all
        /// local objects and adds the file to the action's repository list. Every path out of the
        /// method unlocks the file if a lock was obtained and releases the exported object manager.
        /// </summary>
        private void ExportLocalRepository(bool bReplace)
        {
            string localRep = null;
            IFileLock iFileLock = null;
            object omObj = null;

            try
            {
                string strFilter = this.m_StringRC.GetString("FILE_FILTER");
                string strTitle = this.m_StringRC.GetString("FILE_SAVE_DLG_CAPTION");
	            bool bIsCanceled = false;
	            if (!FileOperations.BrowseForFile("", strFilter, ref localRep, 
		            false, true, true, strTitle, strTitle,"", false , false, ref bIsCanceled))
	            {
                    return;
	            }

                FileInfo fileInfo = new FileInfo(localRep);
                // A missing extension gets ".tsr": "C:\reps\my" becomes "C:\reps\my.tsr", while
                // "my.v2" already counts as having an extension and is kept.
                if(fileInfo.Extension == "")
                {
                    localRep += ".tsr";
                }

                bool bLockERAfterExport = false;
                bool bIsExternalResource = IsExternalResource(localRep);
                if (!LockFileForExport(localRep, bIsExternalResource, out bLockERAfterExport, out iFileLock))
                {
                    // Cleared so the finally block does not unlock a file this call never locked.
                    iFileLock = null;
                    return;
                }

                IOMManagerServices spOMManager = (IOMManagerServices)m_ObjMgr;
                // Contained manager 0 is the local repository exported here, the same one
                // UpdateMenusAndToolbars tests for emptiness.
                omObj = spOMManager.ObtainContainedOM(0);
                if(null == omObj) return;

                Guid iidRack = Marshal.GenerateGuidForType(typeof(
                    TestObjectPropsGridLib.IObjectRack));
                Guid iidLdrObj = Marshal.GenerateGuidForType(typeof(RepositorisloaderLib.IRepositoriesLoader));

                RepositorisloaderLib.IRepositoriesLoader loaderObj = null;

                TestObjectPropsGridLib.IObjectRack mainRack = null;
                TestObjectPropsGridLib.IObjectRack sessionRack = null;
                try
                {
                    mainRack = (TestObjectPropsGridLib.IObjectRack) Marshal.GetObjectForIUnknown(this.m_Rack);
                    // The loader is fetched from the session rack under the main rack. Both rack
                    // wrappers are released right away, while the loader is kept for the export.
                    sessionRack = (TestObjectPropsGridLib.IObjectRack) mainRack.GetObject("FrameRack", ref iidRack);
                    loaderObj = (RepositorisloaderLib.IRepositoriesLoader) sessionRack.GetObject(
                        "RepositoriesLoader", ref iidLdrObj);
                }
                catch
                {
                    return;
                }
                finally
                {
                    if (null != mainRack)
                    {
                        if (Marshal.IsComObject(mainRack)) Marshal.ReleaseComObject(mainRack);
                    }
                    if (null != sessionRack)
                    {
                        if (Marshal.IsComObject(sessionRack)) Marshal.ReleaseComObject(sessionRack);
                    }
                }

                try
                {
    		        Cursor.Current = Cursors.WaitCursor;
                    loaderObj.Export(omObj, localRep, 1);

                    // relock if needed
                    if(bLockERAfterExport && !LockFileForExport(localRep, bIsExternalResource, out bLockERAfterExport, out iFileLock))
		            return;

                    // add resources...
                    try
                    {
                        Dorvevia.QTP.OTAWrapper.QCExternalResources.ResourcesHelper helper = new Dorvevia.QTP.OTAWrapper.QCExternalResources.ResourcesHelper();
                        Dorvevia.QTP.OTAWrapper.Utils.VPath vPath = new Dorvevia.QTP.OTAWrapper.Utils.VPath(localRep);
                        bool rSuccess = false;
                        bool rCheckedIn = false;
                        // Check-in failure is only logged. The export is treated as done.
                        helper.CheckIn(vPath.RootPath, vPath.RelativePart, false,
                            this.m_StringRC.GetString("DEFAULT_CHECKIN_DESCRIPTION"),
                                                        ref rSuccess, ref rCheckedIn);
                    }
                    catch (System.Exception e)
                    {
                        Logger.WriteAndAssert(Logger.LogLevel.ERROR, 
                                            Logger.LogCategory.EXCEPTIONS, 
                                            "The OR could not be checked-in: " + e.ToString());
                    }
                }
                catch (Exception e)
                {							
                    string strReason = this.m_StringRC.GetString("IDS_FAIL_EXPORT_REASON");
                    this.ShowExportError(strReason + e.Message);
                    if (Marshal.IsComObject(loaderObj)) Marshal.ReleaseComObject(loaderObj);
                    return;
                }
		
	            if(bReplace == false)
	            {
		
		            return;
	            }
                string strFailDeleteAndAssoc = this.m_StringRC.GetString("IDS_FAIL_DELETE_AND_ASSOC");
                
                try
                {
                    // Removing the exported objects comes first. Any failure from here on shows
                    // one delete-and-associate message and leaves the list unchanged.
                    if(!RemoveAllObjects((ObjectManagerLib.IObjectManager)omObj))
                    {
                        throw new System.Exception("Error removing objects");
                    }

                    ActionInterfacesWrapperLib.IAction3 pAction3 = (ActionInterfacesWrapperLib.IAction3) this.m_currentSelectedAction;
                    string[] RepositoriesList = null;
                    int ActionFlags = 0;
                    pAction3.get_RepositoriesList(ref RepositoriesList, ref ActionFlags);
                    if(null == RepositoriesList)
                    {               
                        // Example: a list of "a.tsr" and a target "b.tsr" becomes "a.tsr" and
                        // "b.tsr"; a list already holding the target is kept as it is.
                        RepositoriesList = new string[] {localRep};
                    }
                    else
                    {
                        ArrayList repList = new ArrayList(RepositoriesList);
                        if(repList.Contains(localRep) == false)
                        {
                            repList.Add(localRep);
                        }
                        RepositoriesList = (string[]) repList.ToArray(typeof(string));
                    }
                    try
                    {
                        pAction3.put_RepositoriesList(RepositoriesList, 0);
                    }
                    catch(System.Runtime.InteropServices.COMException e)
                    {
                        // The not-enough-memory HRESULT from put_RepositoriesList is ignored; any
                        // other COM error goes on to the message above.
                        if(Marshal.GetHRForException(e) != (int)ActionInterfacesWrapperLib.eActionsErrors.TCO_NOT_ENOUGH_MEMORY)
                        {
                            throw e;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(strFailDeleteAndAssoc, this.m_StringRC.GetString("IDS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (Marshal.IsComObject(loaderObj)) Marshal.ReleaseComObject(loaderObj);
                }
                return;
            }
            catch
            {
                this.ShowExportError(null);
            }
            finally 
            {

                if(iFileLock != null && localRep != null)
                {
                    iFileLock.Unlock(localRep);
                }

                if(omObj != null)
                {
                    if (Marshal.IsComObject(omObj)) Marshal.ReleaseComObject(omObj);
                }
            }

        }

        /// <summary>
        /// Deletes every top-level object from the manager. Descriptions are collected first and
        /// removed afterwards, so removal never changes the enumeration while it runs. Returns true
        /// only if every Remove succeeded.
        /// </summary>
        private bool RemoveAllObjects(ObjectManagerLib.IObjectManager objManager)
        {
            bool bSuccess = false;
            uint fetchNumber = 0;
            ArrayList delArray = new ArrayList();
            ObjectManagerLib.TestObjectSkeletonEx tos = new ObjectManagerLib.TestObjectSkeletonEx();
            ObjectManagerLib.OMUndoTransaction pTransaction = null;
            ObjectManagerLib.IEnumTestObjectInfoEx pEnum = null;

            ObjectManagerLib.IObjectManagerEx iOMEx = objManager as ObjectManagerLib.IObjectManagerEx;
            ObjectManagerLib.IOleUndoManager iOleUM = objManager as ObjectManagerLib.IOleUndoManager;
            if (iOMEx == null || iOleUM == null)
                return false;
            try
            {
                iOMEx.EnumItemsInfoEx((int)tagEnumItemsFlags.ENUM_TOP_LEVEL, ref pEnum);
                pEnum.Next(1, ref tos, ref fetchNumber);
                while (fetchNumber == 1)
                {
                    // Builds a description like Browser("Home") from the collection and name of
                    // each top-level object.
                    delArray.Add(tos.Collection + "(\"" + tos.Name + "\")");
                    pEnum.Next(1, ref tos, ref fetchNumber);
                }
                // Two or more deletions share one undo transaction, so a single Undo restores all
                // of them. The tree's multiple-delete flag is cleared just before the last Remove.
                if (delArray.Count > 1)
                {
                    iOMEx.OpenUndoTransaction(ref pTransaction, m_StringRC.GetString("IDS_DELETE_LOCAL_UNDO_DESC"));
                    orTreeControl.m_bIsInMultipleDelete = true;
                }
                for (int index = 0; index < delArray.Count; index++)
                {
                    if (index == delArray.Count - 1)
                        orTreeControl.m_bIsInMultipleDelete = false;
                    objManager.Remove(delArray[index], null);
                }
                bSuccess = true;
                return true;
            }
            catch (System.Exception)
            {
                bSuccess = false;
            }
            finally
            {
                orTreeControl.m_bIsInMultipleDelete = false;
                if (pEnum != null)
                {
                    if (Marshal.IsComObject(pEnum)) Marshal.ReleaseComObject(pEnum);
                }
                if (pTransaction != null)
                {
                    try
                    {
                        // The transaction is committed with 1 on success and 0 on failure, then
                        // released even if Close throws.
                        iOleUM.Close(pTransaction, bSuccess ? 1 : 0);
                    }
                    finally
                    {
                        if (Marshal.IsComObject(pTransaction)) Marshal.ReleaseComObject(pTransaction);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the loaded action's name, or null when none is loaded or the COM call fails.
        /// </summary>
        public string GetCurrentSelectedAction()
        {
            string curSelectedActionName = null;
            try
            {
                if (this.m_currentSelectedAction != null)
                {
                    curSelectedActionName = this.m_currentSelectedAction.Name;
                }
            }
            catch (System.Exception) {}
            return curSelectedActionName;
        }
    #endregion

      #region Settings handling
        /// <summary>
        /// /Read the Settings file and create a settings object with the data
        /// </summary>
        private void ReadAndCreateSettingObject()
        {
            // A missing or unreadable file gives a new SettingsObj. When the stored assembly name
            // differs from the current one, the method returns before loading the toolbar layout
            // and keeps the deserialized object.
            try
            {
                m_Settings = null;
                Stream stream = null;
                try 
                {
                    stream = System.IO.File.OpenRead(m_ContainingDirectory+"ORQTUISettings.xml");
                    System.Runtime.Serialization.Formatters.Soap.SoapFormatter _SF = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    m_Settings = (SettingsObj)_SF.Deserialize(stream);
                }
                catch
                {}
                finally
                {
                    if (stream != null) stream.Close();
                }

                if (m_Settings == null)
                {
                    m_Settings = new SettingsObj();	//Take the defualt values
                }
                else
                {
                    if (m_Settings.AssemblyName != typeof(SettingsObj).AssemblyQualifiedName)
                    {
                        return;		//Taks the default values
                    }
                }
                try 
                {

                    stream = null;
                    // The toolbar layout loads only when the settings file matched or was absent.
                    // Layout errors are ignored.
                    stream = System.IO.File.OpenRead(m_ContainingDirectory+"ORQTUIToolBarLayout.xml");
                    ultraToolbarsMngr.LoadFromXml(stream);
                }
                catch
                {}
                finally
                {
                    if (stream != null) stream.Close();
                }                
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// /Save the settings to a XML file
        /// </summary>
        private void SaveSettingsObject()
        {
            // A minimized form saves nothing. A maximized form saves its state but keeps the
            // earlier size and location, so restoring returns to the last normal bounds.
            try
            {
                {
                    if (this.WindowState == FormWindowState.Minimized)
                        return;

                    m_Settings.FormWindowState = this.WindowState;
                    if (m_Settings.FormWindowState != FormWindowState.Maximized)
                    {
                        m_Settings.Width = this.Width;
                        m_Settings.Height = this.Height;
                        m_Settings.xLocation = this.Location.X;
                        m_Settings.yLocation = this.Location.Y;
                    }
                    m_Settings.AssemblyName = typeof(SettingsObj).AssemblyQualifiedName;
                   	
                    Stream stream = System.IO.File.Open(m_ContainingDirectory+"ORQTUISettings.xml", System.IO.FileMode.Create);
                    System.Runtime.Serialization.Formatters.Soap.SoapFormatter _SF = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    _SF.Serialize(stream, m_Settings);
                    stream.Close();
                    m_Settings = null;
                    //Reset the filter
                    m_bIgnoreEvents = true;					
			        m_SorFilterCombo.SelectedIndex = 0;
                    string strAllRepositories = this.m_StringRC.GetString("ALL_REPOSITORIES");
                    m_SorFilterCombo.SharedProps.ToolTipText = strAllRepositories;
                    m_bIgnoreEvents = false;
                    //save tools layout
                    stream = System.IO.File.Open(m_ContainingDirectory+"ORQTUIToolBarLayout.xml", System.IO.FileMode.Create);

                    //first, hide the add objects web services button (it was not there at the beginning)
                    try
                    {
                        // Hidden before saving so a saved layout never shows the web services
                        // tool. HandleWebServicesLearnMenu decides its visibility at each Load.
                        Infragistics.Win.UltraWinToolbars.ButtonTool serviceTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)(this.ultraToolbarsMngr.Tools["WebServicesAddObjectsTool"]);
                        serviceTool.SharedProps.Visible = false;
                    }
                    catch {}

                    try
                    {
                        //reset the view mode to full (to avoid saving in compact mode...
                        if (!m_bInfullViewMode)
                        {
                            m_ViewModeBtn.SharedProps.AppearancesSmall.Appearance.Image = (Image)m_StringRC.GetObject("hide.gif");
                            m_ViewModeBtn.SharedProps.ToolTipText = m_StringRC.GetString("COMPACT_MODE");		
                            ultraToolbarsMngr.Toolbars["QTRepToolBar"].DockedRow = 1;
                            ultraToolbarsMngr.Toolbars["QTRepToolBar"].DockedColumn = 0;
                            ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedRow = m_FilterDockedRow;
                            ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedColumn = m_FilterDockedRow;
                        }
                    }catch {}
                    //save

                    ultraToolbarsMngr.SaveAsXml(stream, true);
                    stream.Close();            
                }
            }
            catch (System.Exception)
            {
            }

        }

      #endregion
        #region Filter Functions
        /// <summary>
        /// Tag for each filter item. m_sVPath is either one of the fixed tag strings or a
        /// repository's virtual path; m_sUIPath holds the path shown to the user.
        /// </summary>
        private struct ComboItemInfoStrct
        {
            public ComboItemInfoStrct(string sUIPath, string sVPath)
            {
                this.m_sUIPath = sUIPath;
                this.m_sVPath = sVPath;
            }
            public string m_sUIPath;
            public string m_sVPath;
        }

        /// <summary>
        /// Appends to the title already set, so each title reset must be followed by exactly one
        /// call.
        /// </summary>
        private void UpdateFormTitle()
        {
            if (m_bIsCurrentActionOMReadOnly)
            {
                string strReadOnly = this.m_StringRC.GetString("READ_ONLY");
                this.Text += strReadOnly;
            }
        }

	    /// <summary>
	    /// Rebuilds the tree to match the chosen filter: All builds the full tree and advises the
	    /// undo manager again; Local builds the local-only tree; any other item builds a tree
	    /// filtered by its virtual path and sets the specific-filter flag.
	    /// </summary>
	    private void m_SorFilterCombo_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
	    {
		    if (this.m_bIgnoreEvents)	return;
            try
            {
                ComboBoxTool sorFilter = (ComboBoxTool)e.Tool;
                if (sorFilter != null)
                {
                    ValueListItem curItem = (ValueListItem)sorFilter.SelectedItem;

                    this.m_bIsInSpecficSORFilter = false;
                    string strWindowTitle;
                    ComboItemInfoStrct itemInfo = (ComboItemInfoStrct) curItem.Tag;
                    switch (itemInfo.m_sVPath)
                    {
                        case "AllObjectsTag":
                            strWindowTitle = m_StringRC.GetString("TITLE_ALL_REPOSITORIES");
                            this.Text = strWindowTitle;
                            string strAllRepositories = this.m_StringRC.GetString("ALL_REPOSITORIES");
                            m_SorFilterCombo.SharedProps.ToolTipText = strAllRepositories;
                            UpdateFormTitle();
                            orTreeControl.BuildTreeFromOM(this.m_ObjMgr, true);
                            base.AdviseUNDOMngrEvents(m_ObjMgr);
                            UpdateMenusAndToolbars();
                            break;
                        case "LocalObjectsTag":
                            strWindowTitle = m_StringRC.GetString("TITLE_LOCAL_REPOSITORY");
                            this.Text = strWindowTitle;
                            string strLocalRepository = this.m_StringRC.GetString("LOCAL_REPOSITORY");
                            m_SorFilterCombo.SharedProps.ToolTipText = strLocalRepository;
                            UpdateFormTitle();
                            orTreeControl.BuildFilteredTree("");
                            UpdateMenusAndToolbars();
                            break;
                        default:
                            this.m_bIsInSpecficSORFilter = true;
                            strWindowTitle = m_StringRC.GetString("TITLE_SPECIFIC_REPOSITORY");
                            // The window title for a specific repository ends with the item's
                            // display text, its file name.
                            strWindowTitle += curItem.DisplayText;

                            this.Text = strWindowTitle;
                            m_SorFilterCombo.SharedProps.ToolTipText = itemInfo.m_sUIPath;
                            UpdateFormTitle();
                            orTreeControl.BuildFilteredTree(itemInfo.m_sVPath);
                            UpdateMenusAndToolbars();
                            break;

                    }
                }
            }
            catch (System.Exception)
            {
            }
            return;
        }
        #endregion
        #region Panes Manipulations
        /// <summary>
        /// m_bInfullViewMode tracks the view mode. m_FilterDockedRow remembers the filter toolbar's
        /// row from before compact mode so full mode can restore it.
        /// </summary>
        bool m_bInfullViewMode = true;
        int m_FilterDockedRow = 1;
	    /// <summary>
	    /// Toggles between full mode with the properties panel and compact mode with the tree only.
	    /// Compact width is the tree panel width with a floor of 230: a 180-pixel tree gives a
	    /// 230-pixel form. The filter toolbar moves to row 2 when it sat in row 1 or above.
	    /// </summary>
	    private void HandleViewMode()
	    {
		    Size panelSize = TreePanel.Size;
		    if (!m_bInfullViewMode)
		    {
			    this.m_ViewModeBtn.SharedProps.AppearancesSmall.Appearance.Image = (Image)m_StringRC.GetObject("hide.gif");
			    PropsPanel.Show();
			    this.Width = panelSize.Width + PropsPanel.Width;
			    this.MinimumSize = this.m_OriginalMimimumSize;
	    		
			    m_bInfullViewMode = true;
			    this.ultraToolbarsMngr.Toolbars["QTRepToolBar"].DockedRow = 1;
			    this.ultraToolbarsMngr.Toolbars["QTRepToolBar"].DockedColumn = 0;
			    this.ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedRow = this.m_FilterDockedRow;
			    this.ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedColumn = this.m_FilterDockedRow;
			    this.m_ViewModeBtn.SharedProps.Caption = m_StringRC.GetString("COMPACT_MODE");
			    this.m_ViewModeBtn.SharedProps.ToolTipText = m_StringRC.GetString("COMPACT_MODE_TOOLTIP");		
		    }
		    else
		    {	
			    this.m_ViewModeBtn.SharedProps.AppearancesSmall.Appearance.Image = (Image)m_StringRC.GetObject("show.gif");
			    PropsPanel.Hide();
			    if (panelSize.Width < 230)
				    panelSize.Width = 230;
			    this.MinimumSize = panelSize;
			    this.Width = panelSize.Width;
			    m_bInfullViewMode = false;

                // show the filter combo on 2nd row
			    m_FilterDockedRow = this.ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedRow;
                if (m_FilterDockedRow <= 1)
                {
                    this.ultraToolbarsMngr.Toolbars["QTFilterToolbar"].DockedRow = 2;
                }
			    this.m_ViewModeBtn.SharedProps.Caption = m_StringRC.GetString("FULL_MODE");
			    this.m_ViewModeBtn.SharedProps.ToolTipText = m_StringRC.GetString("FULL_MODE_TOOLTIP");		
		    }
	    }

        private void orTreeControl_PostNodeModified(string ItemPath, string logicalName)
        {
            this.UpdateMenusAndToolbars();
        }

        #endregion

        /// <summary>
        /// While a grid button's action runs, the find dialog is disabled, and m_bEnableFindDlg
        /// records that for the edit event.
        /// </summary>
        private void axTOPropsGridCtrl_OnButtonClick(object sender, AxTestObjectPropsGridLib._ITOPropsGridCtrlEvents_OnButtonClickEvent e)
        {
            if(m_findDlg != null)
            {
                m_findDlg.Enabled = false;
                m_bEnableFindDlg = true;
            }
        }

        private void axTOPropsGridCtrl_OnEdit(object sender, AxTestObjectPropsGridLib._ITOPropsGridCtrlEvents_OnEditEvent e)
        {
            // Re-enables the find dialog only if a grid button click disabled it, then clears the
            // flag.
            if (m_bEnableFindDlg && m_findDlg != null)
            {
                m_findDlg.Enabled = true;
                m_bEnableFindDlg = false;
            }
        }
		
        public bool IsInLearn()
        {
            // False when the tree control is absent.
            return orTreeControl != null && orTreeControl.InLearnProcess ;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer's component container, which owns the toolbar manager and the
        /// tooltip, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the toolbars and tools. Their keys are the ones ToolClick,
        /// UpdateMenusAndToolbars and the constructor look up. The Ctrl+Z, Ctrl+Y and Ctrl+F
        /// shortcuts assigned here are cancelled in BeforeShortcutKeyProcessed and run through the
        /// message hook instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QTRepositoryForm));
            UltraToolbar ultraToolbar1 = new UltraToolbar("QTRepToolBar");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool1 = new ButtonTool("ViewModeTool");
            ButtonTool buttonTool2 = new ButtonTool("ToolUndo");
            ButtonTool buttonTool3 = new ButtonTool("ToolReDo");
            ButtonTool buttonTool4 = new ButtonTool("ToolCut");
            ButtonTool buttonTool5 = new ButtonTool("ToolCopy");
            ButtonTool buttonTool6 = new ButtonTool("ToolPaste");
            ButtonTool buttonTool7 = new ButtonTool("ToolDelete");
            ButtonTool buttonTool8 = new ButtonTool("ToolFind");
            ButtonTool buttonTool9 = new ButtonTool("ToolFind Next");
            ButtonTool buttonTool10 = new ButtonTool("ToolReplace");
            ButtonTool buttonTool11 = new ButtonTool("ToolAddObjects");
            ButtonTool buttonTool12 = new ButtonTool("WebServicesAddObjectsTool");
            ButtonTool buttonTool13 = new ButtonTool("ToolUpdateFromApplication");
            ButtonTool buttonTool14 = new ButtonTool("ToolDefineNewTestObject");
            ButtonTool buttonTool15 = new ButtonTool("ToolHighlightObjectInAUT");
            ButtonTool buttonTool16 = new ButtonTool("ToolShowObjectFromAUT");
            ButtonTool buttonTool17 = new ButtonTool("ToolOpenObjectSpy");
            ButtonTool buttonTool18 = new ButtonTool("AssociationAdminTool");
            UltraToolbar ultraToolbar2 = new UltraToolbar("QTRepMenu");
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("MenuFile");
            PopupMenuTool popupMenuTool2 = new PopupMenuTool("MenuEdit");
            PopupMenuTool popupMenuTool3 = new PopupMenuTool("MenuObject");
            PopupMenuTool popupMenuTool4 = new PopupMenuTool("MenuView");
            PopupMenuTool popupMenuTool5 = new PopupMenuTool("MenuTools");
            PopupMenuTool popupMenuTool6 = new PopupMenuTool("HelpMenu");
            UltraToolbar ultraToolbar3 = new UltraToolbar("QTFilterToolbar");
            ComboBoxTool comboBoxTool1 = new ComboBoxTool("FilterTool");
            ButtonTool buttonTool19 = new ButtonTool("ToolUndo");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool20 = new ButtonTool("ToolReDo");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool21 = new ButtonTool("ToolCut");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool22 = new ButtonTool("ToolCopy");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool23 = new ButtonTool("ToolPaste");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool24 = new ButtonTool("ToolDelete");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool25 = new ButtonTool("ToolFind");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool26 = new ButtonTool("ToolFind Next");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool27 = new ButtonTool("ToolReplace");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            PopupMenuTool popupMenuTool7 = new PopupMenuTool("MenuFile");
            ButtonTool buttonTool28 = new ButtonTool("ToolSelectAction");
            ButtonTool buttonTool29 = new ButtonTool("ToolExport");
            ButtonTool buttonTool30 = new ButtonTool("ToolExportAndReplace");
            ButtonTool buttonTool31 = new ButtonTool("ToolClose");
            PopupMenuTool popupMenuTool8 = new PopupMenuTool("MenuObject");
            ButtonTool buttonTool32 = new ButtonTool("ToolDefineNewTestObject");
            ButtonTool buttonTool33 = new ButtonTool("ToolAddObjects");
            ButtonTool buttonTool34 = new ButtonTool("ToolUpdateFromApplication");
            ButtonTool buttonTool35 = new ButtonTool("CopyToLocal");
            ButtonTool buttonTool36 = new ButtonTool("WebServicesAddObjectsTool");
            PopupMenuTool popupMenuTool9 = new PopupMenuTool("MenuEdit");
            ButtonTool buttonTool37 = new ButtonTool("ToolUndo");
            ButtonTool buttonTool38 = new ButtonTool("ToolReDo");
            ButtonTool buttonTool39 = new ButtonTool("ToolCut");
            ButtonTool buttonTool40 = new ButtonTool("ToolCopy");
            ButtonTool buttonTool41 = new ButtonTool("ToolPaste");
            ButtonTool buttonTool42 = new ButtonTool("ToolDelete");
            ButtonTool buttonTool43 = new ButtonTool("ToolRenameObject");
            ButtonTool buttonTool44 = new ButtonTool("ToolFind");
            ButtonTool buttonTool45 = new ButtonTool("ToolFind Next");
            ButtonTool buttonTool46 = new ButtonTool("ToolReplace");
            PopupMenuTool popupMenuTool10 = new PopupMenuTool("MenuSearch");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool47 = new ButtonTool("ToolFind");
            ButtonTool buttonTool48 = new ButtonTool("ToolFind Next");
            ButtonTool buttonTool49 = new ButtonTool("ToolReplace");
            PopupMenuTool popupMenuTool11 = new PopupMenuTool("MenuView");
            PopupMenuTool popupMenuTool12 = new PopupMenuTool("ToolSources");
            ButtonTool buttonTool50 = new ButtonTool("ViewModeTool");
            ButtonTool buttonTool51 = new ButtonTool("ToolHighlightObjectInAUT");
            ButtonTool buttonTool52 = new ButtonTool("ToolShowObjectFromAUT");
            PopupMenuTool popupMenuTool13 = new PopupMenuTool("MenuTools");
            ButtonTool buttonTool53 = new ButtonTool("ToolOpenObjectSpy");
            ButtonTool buttonTool54 = new ButtonTool("AssociationAdminTool");
            ButtonTool buttonTool55 = new ButtonTool("ToolOpenSORManager");
            ButtonTool buttonTool56 = new ButtonTool("ToolSelectAction");
            ButtonTool buttonTool57 = new ButtonTool("ToolExport");
            ButtonTool buttonTool58 = new ButtonTool("ToolClose");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool59 = new ButtonTool("ToolAddObjects");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool60 = new ButtonTool("ToolAddProperty");
            ButtonTool buttonTool61 = new ButtonTool("ToolRemoveProperty");
            ButtonTool buttonTool62 = new ButtonTool("ToolDefineNewTestObject");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            StateButtonTool stateButtonTool1 = new StateButtonTool("ToolViewLocalObjectOnly", "");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            StateButtonTool stateButtonTool2 = new StateButtonTool("ToolViewAllObjects", "");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool63 = new ButtonTool("ToolHighlightObjectInAUT");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool64 = new ButtonTool("ToolShowObjectFromAUT");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool65 = new ButtonTool("ToolOpenObjectSpy");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool66 = new ButtonTool("ToolOpenSORManager");
            PopupMenuTool popupMenuTool14 = new PopupMenuTool("HelpMenu");
            ButtonTool buttonTool67 = new ButtonTool("OREHelpTool");
            PopupMenuTool popupMenuTool15 = new PopupMenuTool("ToolSources");
            StateButtonTool stateButtonTool3 = new StateButtonTool("ToolViewLocalObjectOnly", "");
            StateButtonTool stateButtonTool4 = new StateButtonTool("ToolViewAllObjects", "");
            ButtonTool buttonTool68 = new ButtonTool("WebServicesAddObjectsTool");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool69 = new ButtonTool("AssociationAdminTool");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool70 = new ButtonTool("OREHelpTool");
            ButtonTool buttonTool71 = new ButtonTool("ToolRenameObject");
            ComboBoxTool comboBoxTool2 = new ComboBoxTool("FilterTool");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            ButtonTool buttonTool72 = new ButtonTool("ViewModeTool");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool73 = new ButtonTool("CopyToLocal");
            ButtonTool buttonTool74 = new ButtonTool("ToolUpdateFromApplication");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool75 = new ButtonTool("ToolExportAndReplace");
            this.RepLabel = new System.Windows.Forms.Label();
            this.ultraToolbarsMngr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ORBaseForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ORBaseForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ORBaseForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ORBaseForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ActionPanel = new System.Windows.Forms.Panel();
            this.ActionCombo = new System.Windows.Forms.ComboBox();
            this.ActionLabel = new System.Windows.Forms.Label();
            this.RepositorySourcetextBox = new System.Windows.Forms.TextBox();
            this.repositorySourcetoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.PropsPanel.SuspendLayout();
            this.TreePanel.SuspendLayout();
            this.TOPropsControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axTOPropsGridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsMngr)).BeginInit();
            this.ActionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Classlabel
            // 
            resources.ApplyResources(this.Classlabel, "Classlabel");
            // 
            // MicClasslabel
            // 
            resources.ApplyResources(this.MicClasslabel, "MicClasslabel");
            // 
            // LogicalNameLabel
            // 
            resources.ApplyResources(this.LogicalNameLabel, "LogicalNameLabel");
            // 
            // ShadowNodeExplanationLabel
            // 
            resources.ApplyResources(this.ShadowNodeExplanationLabel, "ShadowNodeExplanationLabel");
            // 
            // NameTextBox
            // 
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            // 
            // PropsPanel
            // 
            this.PropsPanel.Controls.Add(this.RepositorySourcetextBox);
            this.PropsPanel.Controls.Add(this.RepLabel);
            resources.ApplyResources(this.PropsPanel, "PropsPanel");
            this.PropsPanel.Controls.SetChildIndex(this.TOPropsControlPanel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.ShadowNodeExplanationLabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.Classlabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.MicClasslabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.RepLabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.RepositorySourcetextBox, 0);
            this.PropsPanel.Controls.SetChildIndex(this.ObjPropsLabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.LogicalNameLabel, 0);
            this.PropsPanel.Controls.SetChildIndex(this.NameTextBox, 0);
            // 
            // TreePanel
            // 
            this.TreePanel.Controls.Add(this.ActionPanel);
            resources.ApplyResources(this.TreePanel, "TreePanel");
            this.TreePanel.Controls.SetChildIndex(this.ActionPanel, 0);
            this.TreePanel.Controls.SetChildIndex(this.orTreeControl, 0);
            // 
            // TOPropsControlPanel
            // 
            resources.ApplyResources(this.TOPropsControlPanel, "TOPropsControlPanel");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            // 
            // axTOPropsGridCtrl
            // 
            resources.ApplyResources(this.axTOPropsGridCtrl, "axTOPropsGridCtrl");
            // 
            // orTreeControl
            // 
            resources.ApplyResources(this.orTreeControl, "orTreeControl");
            this.orTreeControl.PostNodeSelectedInQTEx += new ORTreeControl.PostNodeSelectedHandlerInQTEx(this.orTreeControl_PostNodeSelectedInQTEx);
            // 
            // RepLabel
            // 
            resources.ApplyResources(this.RepLabel, "RepLabel");
            this.RepLabel.Name = "RepLabel";
            // 
            // ultraToolbarsMngr
            // 
            this.ultraToolbarsMngr.DockWithinContainer = this;
            this.ultraToolbarsMngr.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 1;
            ultraToolbar1.Settings.AllowCustomize = DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = DefaultableBoolean.False;
            appearance1.Image = resources.GetObject("appearance1.Image");
            ultraToolbar1.Settings.EditAppearance = appearance1;
            ultraToolbar1.Settings.FillEntireRow = DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            buttonTool11.InstanceProps.IsFirstInGroup = true;
            buttonTool15.InstanceProps.IsFirstInGroup = true;
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new ToolBase[] {
                buttonTool1,
                buttonTool2,
                buttonTool3,
                buttonTool4,
                buttonTool5,
                buttonTool6,
                buttonTool7,
                buttonTool8,
                buttonTool9,
                buttonTool10,
                buttonTool11,
                buttonTool12,
                buttonTool13,
                buttonTool14,
                buttonTool15,
                buttonTool16,
                buttonTool17,
                buttonTool18});
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 0;
            ultraToolbar2.IsMainMenuBar = true;
            ultraToolbar2.Settings.AllowCustomize = DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = DefaultableBoolean.False;
            ultraToolbar2.Settings.FillEntireRow = DefaultableBoolean.False;
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            ultraToolbar2.Tools.AddRange(new ToolBase[] {
                popupMenuTool1,
                popupMenuTool2,
                popupMenuTool3,
                popupMenuTool4,
                popupMenuTool5,
                popupMenuTool6});
            ultraToolbar3.DockedColumn = 1;
            ultraToolbar3.DockedRow = 1;
            ultraToolbar3.Settings.AllowCustomize = DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowFloating = DefaultableBoolean.False;
            ultraToolbar3.Settings.AllowHiding = DefaultableBoolean.False;
            ultraToolbar3.Settings.FillEntireRow = DefaultableBoolean.False;
            ultraToolbar3.ShowInToolbarList = false;
            resources.ApplyResources(ultraToolbar3, "ultraToolbar3");
            comboBoxTool1.InstanceProps.Width = 163;
            ultraToolbar3.Tools.AddRange(new ToolBase[] {
                comboBoxTool1});
            this.ultraToolbarsMngr.Toolbars.AddRange(new UltraToolbar[] {
                ultraToolbar1,
                ultraToolbar2,
                ultraToolbar3});
            appearance2.Image = resources.GetObject("appearance2.Image");
            buttonTool19.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool19.SharedProps.Caption = resources.GetString("resource.Caption");
            buttonTool19.SharedProps.Category = resources.GetString("resource.Category");
            buttonTool19.SharedProps.Enabled = false;
            buttonTool19.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            buttonTool19.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText");
            appearance3.Image = resources.GetObject("appearance3.Image");
            buttonTool20.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool20.SharedProps.Caption = resources.GetString("resource.Caption1");
            buttonTool20.SharedProps.Category = resources.GetString("resource.Category1");
            buttonTool20.SharedProps.Enabled = false;
            buttonTool20.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            buttonTool20.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText1");
            appearance4.Image = resources.GetObject("appearance4.Image");
            buttonTool21.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool21.SharedProps.Caption = resources.GetString("resource.Caption2");
            buttonTool21.SharedProps.Category = resources.GetString("resource.Category2");
            buttonTool21.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            buttonTool21.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText2");
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool22.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool22.SharedProps.Caption = resources.GetString("resource.Caption3");
            buttonTool22.SharedProps.Category = resources.GetString("resource.Category3");
            buttonTool22.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            buttonTool22.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText3");
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool23.SharedProps.AppearancesSmall.Appearance = appearance6;
            buttonTool23.SharedProps.Caption = resources.GetString("resource.Caption4");
            buttonTool23.SharedProps.Category = resources.GetString("resource.Category4");
            buttonTool23.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            buttonTool23.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText4");
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool24.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool24.SharedProps.Caption = resources.GetString("resource.Caption5");
            buttonTool24.SharedProps.Category = resources.GetString("resource.Category5");
            buttonTool24.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Del;
            buttonTool24.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText5");
            appearance8.Image = resources.GetObject("appearance8.Image");
            buttonTool25.SharedProps.AppearancesSmall.Appearance = appearance8;
            buttonTool25.SharedProps.Caption = resources.GetString("resource.Caption6");
            buttonTool25.SharedProps.Category = resources.GetString("resource.Category6");
            buttonTool25.SharedProps.Enabled = false;
            buttonTool25.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            buttonTool25.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText6");
            appearance9.Image = resources.GetObject("appearance9.Image");
            buttonTool26.SharedProps.AppearancesSmall.Appearance = appearance9;
            buttonTool26.SharedProps.Caption = resources.GetString("resource.Caption7");
            buttonTool26.SharedProps.Category = resources.GetString("resource.Category7");
            buttonTool26.SharedProps.Enabled = false;
            buttonTool26.SharedProps.Visible = false;
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool27.SharedProps.AppearancesSmall.Appearance = appearance10;
            buttonTool27.SharedProps.Caption = resources.GetString("resource.Caption8");
            buttonTool27.SharedProps.Category = resources.GetString("resource.Category8");
            buttonTool27.SharedProps.Enabled = false;
            buttonTool27.SharedProps.Visible = false;
            popupMenuTool7.SharedProps.Caption = resources.GetString("resource.Caption9");
            popupMenuTool7.SharedProps.Category = resources.GetString("resource.Category9");
            buttonTool31.InstanceProps.IsFirstInGroup = true;
            popupMenuTool7.Tools.AddRange(new ToolBase[] {
                buttonTool28,
                buttonTool29,
                buttonTool30,
                buttonTool31});
            popupMenuTool8.SharedProps.Caption = resources.GetString("resource.Caption10");
            popupMenuTool8.SharedProps.Category = resources.GetString("resource.Category10");
            buttonTool36.InstanceProps.IsFirstInGroup = true;
            popupMenuTool8.Tools.AddRange(new ToolBase[] {
                buttonTool32,
                buttonTool33,
                buttonTool34,
                buttonTool35,
                buttonTool36});
            popupMenuTool9.SharedProps.Caption = resources.GetString("resource.Caption11");
            popupMenuTool9.SharedProps.Category = resources.GetString("resource.Category11");
            buttonTool39.InstanceProps.IsFirstInGroup = true;
            buttonTool44.InstanceProps.IsFirstInGroup = true;
            popupMenuTool9.Tools.AddRange(new ToolBase[] {
                buttonTool37,
                buttonTool38,
                buttonTool39,
                buttonTool40,
                buttonTool41,
                buttonTool42,
                buttonTool43,
                buttonTool44,
                buttonTool45,
                buttonTool46});
            appearance11.Image = resources.GetObject("appearance11.Image");
            popupMenuTool10.SharedProps.AppearancesSmall.Appearance = appearance11;
            popupMenuTool10.SharedProps.Caption = resources.GetString("resource.Caption12");
            popupMenuTool10.SharedProps.Category = resources.GetString("resource.Category12");
            popupMenuTool10.Tools.AddRange(new ToolBase[] {
                buttonTool47,
                buttonTool48,
                buttonTool49});
            popupMenuTool11.SharedProps.Caption = resources.GetString("resource.Caption13");
            popupMenuTool11.SharedProps.Category = resources.GetString("resource.Category13");
            buttonTool51.InstanceProps.IsFirstInGroup = true;
            popupMenuTool11.Tools.AddRange(new ToolBase[] {
                popupMenuTool12,
                buttonTool50,
                buttonTool51,
                buttonTool52});
            popupMenuTool13.SharedProps.Caption = resources.GetString("resource.Caption14");
            popupMenuTool13.SharedProps.Category = resources.GetString("resource.Category14");
            popupMenuTool13.Tools.AddRange(new ToolBase[] {
                buttonTool53,
                buttonTool54,
                buttonTool55});
            buttonTool56.SharedProps.Caption = resources.GetString("resource.Caption15");
            buttonTool56.SharedProps.Category = resources.GetString("resource.Category15");
            buttonTool56.SharedProps.Visible = false;
            buttonTool57.SharedProps.Caption = resources.GetString("resource.Caption16");
            buttonTool57.SharedProps.Category = resources.GetString("resource.Category16");
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool58.SharedProps.AppearancesSmall.Appearance = appearance12;
            buttonTool58.SharedProps.Caption = resources.GetString("resource.Caption17");
            buttonTool58.SharedProps.Category = resources.GetString("resource.Category17");
            appearance13.Image = resources.GetObject("appearance13.Image");
            buttonTool59.SharedProps.AppearancesSmall.Appearance = appearance13;
            buttonTool59.SharedProps.Caption = resources.GetString("resource.Caption18");
            buttonTool59.SharedProps.Category = resources.GetString("resource.Category18");
            buttonTool59.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText7");
            buttonTool60.SharedProps.Caption = resources.GetString("resource.Caption19");
            buttonTool60.SharedProps.Category = resources.GetString("resource.Category19");
            buttonTool61.SharedProps.Caption = resources.GetString("resource.Caption20");
            buttonTool61.SharedProps.Category = resources.GetString("resource.Category20");
            appearance14.Image = resources.GetObject("appearance14.Image");
            buttonTool62.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonTool62.SharedProps.Caption = resources.GetString("resource.Caption21");
            buttonTool62.SharedProps.Category = resources.GetString("resource.Category21");
            buttonTool62.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText8");
            appearance15.Image = resources.GetObject("appearance15.Image");
            stateButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance15;
            stateButtonTool1.SharedProps.Caption = resources.GetString("resource.Caption22");
            stateButtonTool1.SharedProps.Category = resources.GetString("resource.Category22");
            appearance16.Image = resources.GetObject("appearance16.Image");
            stateButtonTool2.SharedProps.AppearancesSmall.Appearance = appearance16;
            stateButtonTool2.SharedProps.Caption = resources.GetString("resource.Caption23");
            stateButtonTool2.SharedProps.Category = resources.GetString("resource.Category23");
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool63.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonTool63.SharedProps.Caption = resources.GetString("resource.Caption24");
            buttonTool63.SharedProps.Category = resources.GetString("resource.Category24");
            buttonTool63.SharedProps.ToolTipText = resources.GetString("resource.ToolTipHeighlightInApplication");
            appearance18.Image = resources.GetObject("appearance18.Image");
            buttonTool64.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool64.SharedProps.Caption = resources.GetString("resource.Caption25");
            buttonTool64.SharedProps.Category = resources.GetString("resource.Category25");
            buttonTool64.SharedProps.ToolTipText = resources.GetString("resource.ToolTipLocateInRepository");
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool65.SharedProps.AppearancesSmall.Appearance = appearance19;
            buttonTool65.SharedProps.Caption = resources.GetString("resource.Caption26");
            buttonTool65.SharedProps.Category = resources.GetString("resource.Category26");
            buttonTool65.SharedProps.ToolTipText = resources.GetString("resource.ToolTipSpy");
            buttonTool66.SharedProps.Caption = resources.GetString("resource.Caption27");
            buttonTool66.SharedProps.Category = resources.GetString("resource.Category27");
            buttonTool66.SharedProps.Enabled = false;
            buttonTool66.SharedProps.Visible = false;
            popupMenuTool14.SharedProps.Caption = resources.GetString("resource.Caption28");
            popupMenuTool14.SharedProps.Category = resources.GetString("resource.Category28");
            popupMenuTool14.Tools.AddRange(new ToolBase[] {
                buttonTool67});
            popupMenuTool15.SharedProps.Caption = resources.GetString("resource.Caption29");
            popupMenuTool15.SharedProps.Category = resources.GetString("resource.Category29");
            popupMenuTool15.SharedProps.Enabled = false;
            popupMenuTool15.SharedProps.Visible = false;
            stateButtonTool3.InstanceProps.IsFirstInGroup = true;
            stateButtonTool4.InstanceProps.IsFirstInGroup = true;
            popupMenuTool15.Tools.AddRange(new ToolBase[] {
                stateButtonTool3,
                stateButtonTool4});
            appearance20.Image = resources.GetObject("appearance20.Image");
            buttonTool68.SharedProps.AppearancesSmall.Appearance = appearance20;
            buttonTool68.SharedProps.Caption = resources.GetString("resource.Caption30");
            buttonTool68.SharedProps.Category = resources.GetString("resource.Category30");
            buttonTool68.SharedProps.Visible = false;
            appearance21.Image = resources.GetObject("appearance21.Image");
            buttonTool69.SharedProps.AppearancesSmall.Appearance = appearance21;
            buttonTool69.SharedProps.Caption = resources.GetString("resource.Caption31");
            buttonTool69.SharedProps.Category = resources.GetString("resource.Category31");
            buttonTool69.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText9");
            buttonTool70.SharedProps.Caption = resources.GetString("resource.Caption32");
            buttonTool70.SharedProps.Category = resources.GetString("resource.Category32");
            buttonTool71.SharedProps.Caption = resources.GetString("resource.Caption33");
            buttonTool71.SharedProps.Category = resources.GetString("resource.Category33");
            buttonTool71.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F2;
            appearance22.Image = resources.GetObject("appearance22.Image");
            comboBoxTool2.SharedProps.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = resources.GetObject("appearance23.Image");
            comboBoxTool2.SharedProps.AppearancesLarge.AppearanceOnToolbar = appearance23;
            appearance24.Image = resources.GetObject("appearance24.Image");
            comboBoxTool2.SharedProps.AppearancesSmall.Appearance = appearance24;
            appearance25.Image = resources.GetObject("appearance25.Image");
            comboBoxTool2.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance25;
            comboBoxTool2.SharedProps.Caption = resources.GetString("resource.Caption34");
            comboBoxTool2.SharedProps.Category = resources.GetString("resource.Category34");
            comboBoxTool2.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            comboBoxTool2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F9;
            comboBoxTool2.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText10");
            valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
            valueList1.DropDownListMinWidth = 0;
            comboBoxTool2.ValueList = valueList1;
            appearance26.Image = resources.GetObject("appearance26.Image");
            buttonTool72.SharedProps.AppearancesSmall.Appearance = appearance26;
            buttonTool72.SharedProps.Caption = resources.GetString("resource.Caption35");
            buttonTool72.SharedProps.Category = resources.GetString("resource.Category35");
            buttonTool72.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText11");
            buttonTool73.SharedProps.Caption = resources.GetString("resource.Caption36");
            buttonTool73.SharedProps.Category = resources.GetString("resource.Category36");
            buttonTool73.SharedProps.Enabled = false;
            appearance27.Image = resources.GetObject("appearance27.Image");
            buttonTool74.SharedProps.AppearancesSmall.Appearance = appearance27;
            buttonTool74.SharedProps.Caption = resources.GetString("resource.Caption37");
            buttonTool74.SharedProps.Category = resources.GetString("resource.Category37");
            buttonTool74.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText12");
            buttonTool75.SharedProps.Caption = resources.GetString("resource.Caption38");
            buttonTool75.SharedProps.Category = resources.GetString("resource.Category38");
            buttonTool75.SharedProps.ToolTipText = resources.GetString("resource.ToolTipText13");
            this.ultraToolbarsMngr.Tools.AddRange(new ToolBase[] {
                buttonTool19,
                buttonTool20,
                buttonTool21,
                buttonTool22,
                buttonTool23,
                buttonTool24,
                buttonTool25,
                buttonTool26,
                buttonTool27,
                popupMenuTool7,
                popupMenuTool8,
                popupMenuTool9,
                popupMenuTool10,
                popupMenuTool11,
                popupMenuTool13,
                buttonTool56,
                buttonTool57,
                buttonTool58,
                buttonTool59,
                buttonTool60,
                buttonTool61,
                buttonTool62,
                stateButtonTool1,
                stateButtonTool2,
                buttonTool63,
                buttonTool64,
                buttonTool65,
                buttonTool66,
                popupMenuTool14,
                popupMenuTool15,
                buttonTool68,
                buttonTool69,
                buttonTool70,
                buttonTool71,
                comboBoxTool2,
                buttonTool72,
                buttonTool73,
                buttonTool74,
                buttonTool75});
            this.ultraToolbarsMngr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsMngr_ToolClick);
            this.ultraToolbarsMngr.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsMngr_BeforeToolbarListDropdown);
            // 
            // _ORBaseForm_Toolbars_Dock_Area_Left
            // 
            this._ORBaseForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ORBaseForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._ORBaseForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ORBaseForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._ORBaseForm_Toolbars_Dock_Area_Left, "_ORBaseForm_Toolbars_Dock_Area_Left");
            this._ORBaseForm_Toolbars_Dock_Area_Left.Name = "_ORBaseForm_Toolbars_Dock_Area_Left";
            this._ORBaseForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsMngr;
            // 
            // _ORBaseForm_Toolbars_Dock_Area_Right
            // 
            this._ORBaseForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ORBaseForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._ORBaseForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ORBaseForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._ORBaseForm_Toolbars_Dock_Area_Right, "_ORBaseForm_Toolbars_Dock_Area_Right");
            this._ORBaseForm_Toolbars_Dock_Area_Right.Name = "_ORBaseForm_Toolbars_Dock_Area_Right";
            this._ORBaseForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsMngr;
            // 
            // _ORBaseForm_Toolbars_Dock_Area_Top
            // 
            this._ORBaseForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ORBaseForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._ORBaseForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ORBaseForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._ORBaseForm_Toolbars_Dock_Area_Top, "_ORBaseForm_Toolbars_Dock_Area_Top");
            this._ORBaseForm_Toolbars_Dock_Area_Top.Name = "_ORBaseForm_Toolbars_Dock_Area_Top";
            this._ORBaseForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsMngr;
            // 
            // _ORBaseForm_Toolbars_Dock_Area_Bottom
            // 
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._ORBaseForm_Toolbars_Dock_Area_Bottom, "_ORBaseForm_Toolbars_Dock_Area_Bottom");
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.Name = "_ORBaseForm_Toolbars_Dock_Area_Bottom";
            this._ORBaseForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsMngr;
            // 
            // ActionPanel
            // 
            this.ActionPanel.Controls.Add(this.ActionCombo);
            this.ActionPanel.Controls.Add(this.ActionLabel);
            resources.ApplyResources(this.ActionPanel, "ActionPanel");
            this.ActionPanel.Name = "ActionPanel";
            // 
            // ActionCombo
            // 
            resources.ApplyResources(this.ActionCombo, "ActionCombo");
            this.ActionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActionCombo.Name = "ActionCombo";
            this.ActionCombo.Sorted = true;
            this.ActionCombo.SelectedIndexChanged += new System.EventHandler(this.ActionCombo_SelectedIndexChanged);
            // 
            // ActionLabel
            // 
            resources.ApplyResources(this.ActionLabel, "ActionLabel");
            this.ActionLabel.Name = "ActionLabel";
            // 
            // RepositorySourcetextBox
            // 
            resources.ApplyResources(this.RepositorySourcetextBox, "RepositorySourcetextBox");
            this.RepositorySourcetextBox.Name = "RepositorySourcetextBox";
            this.RepositorySourcetextBox.ReadOnly = true;
            this.repositorySourcetoolTip.SetToolTip(this.RepositorySourcetextBox, resources.GetString("RepositorySourcetextBox.ToolTip"));
            // 
            // QTRepositoryForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._ORBaseForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ORBaseForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ORBaseForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ORBaseForm_Toolbars_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QTRepositoryForm";
            this.VisibleChanged += new System.EventHandler(this.QTRepositoryForm_VisibleChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.QTRepositoryForm_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.QTRepositoryForm_HelpRequested);
            this.Load += new System.EventHandler(this.QTRepositoryForm_Load);
            this.Controls.SetChildIndex(this._ORBaseForm_Toolbars_Dock_Area_Bottom, 0);
            this.Controls.SetChildIndex(this._ORBaseForm_Toolbars_Dock_Area_Top, 0);
            this.Controls.SetChildIndex(this._ORBaseForm_Toolbars_Dock_Area_Right, 0);
            this.Controls.SetChildIndex(this._ORBaseForm_Toolbars_Dock_Area_Left, 0);
            this.Controls.SetChildIndex(this.PropsPanel, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.TreePanel, 0);
            this.PropsPanel.ResumeLayout(false);
            this.PropsPanel.PerformLayout();
            this.TreePanel.ResumeLayout(false);
            this.TOPropsControlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axTOPropsGridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsMngr)).EndInit();
            this.ActionPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
