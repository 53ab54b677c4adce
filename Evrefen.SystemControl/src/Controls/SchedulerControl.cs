// Ported from Evrefen.RegistryCleanUP.Controls.SchedulerControl to Evrefen.SystemControl (IFrame, BaseControl, the /reg switch); Evrefen.RegistryCleanUP keeps its own copy.
using System.Windows.Forms;

namespace Evrefen.SystemControl.Controls
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using Evrefen.Controls;
  using Evrefen.Controls.Forms.Themes;
  using Evrefen.TaskScheduler;
  using Evrefen.TaskScheduler.Controls;
  using Caption = Evrefen.Controls.Caption;
  using Trace = Evrefen.Common.Trace;

  public class SchedulerControl : BaseControl
  {
    #region Constructors

    /// <summary>
    /// A null frame is only traced here; construction still goes on with it.
    /// </summary>
    public SchedulerControl(IFrame frame)
      : base(frame)
    {
      if (frame == null)
      {
        Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", GetType().Name);
      }

      if (Frame != null)
      {
        // Registering for the frame's culture change makes SetDefaultTexts run with the frame as
        // sender. Only that sender takes the branch that rewrites the status label in the new
        // language.
        Frame.CultureChanged += SetDefaultTexts;
      }

      ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

      InitializeComponent();

      // The sender is null, so the status label keeps its text until Load sets it.
      SetDefaultTexts(null, null);

      // The current scheme's colours are applied once here, because no SchemeChanged event has
      // fired yet for this instance.
      ThemeManager_SchemeChanged(null, null);
    }

    #endregion

    #region Fields

    /// <summary>
    /// This field is created on first use by the TaskManager property, and every later call gets
    /// the same instance.
    /// </summary>
    private TaskManager _taskMan;
    /// <summary>
    /// This is the editor shown inside pnlTaskControl. It stays null until Load runs, and each Load
    /// replaces it with a new one.
    /// </summary>
    private TaskControl _taskControl;

    private IContainer components;
    private Caption cptTaskScheduler;
    private BorderPanel pnlAction;
    private GlassButton btnActivateTask;
    private Caption cptAction;
    private Timer tmrStart;
    private BorderPanel borderPanel1;
    private Panel pnlTaskControl;
    private GlassButton btnRemoveScheduledTask;
    private System.Windows.Forms.Label lblStatus;

    #endregion

    #region Properties

    public TaskManager TaskManager
    {
      get
      {
        // Lazy creation means a TaskManager is built only when a load, a click or a name lookup
        // first needs it.
        if (_taskMan == null)
        {
          _taskMan = new TaskManager();
        }

        return _taskMan;
      }
    }

    private TaskControl TaskControl
    {
      get { return _taskControl; }
    }

    #endregion Properties

    #region Methods

    #region Events

    private void SetDefaultTexts(object sender, EventArgs e)
    {
      cptTaskScheduler.Text = Resources.strings.TaskSchedulerHeader;

      btnActivateTask.Text = Resources.strings.TaskSchedulerSave;
      btnRemoveScheduledTask.Text = Resources.strings.TaskSchedulerRemove;

      cptAction.Text = Resources.strings.Actions;

      // Before Load has built a task control, only the fixed captions and buttons receive new
      // texts.
      if (TaskControl != null)
      {
        TaskControl.SetCultureText(sender, e);
      }

      // The status label is reapplied only when the frame raises a culture change. Before Load has
      // run, _lastStatus is still LoadedDisabled.
      if (sender is IFrame)
      {
        // The last recorded outcome is mapped to its localized text. For example, after a removal
        // _lastStatus is Removed, so a later language change shows TaskSchedulerRemoved in the new
        // language.
        switch (_lastStatus)
        {
          case LastStatus.LoadedDisabled:
              lblStatus.Text = Resources.strings.TaskSchedulerStatusDisabled;
            break;
          case LastStatus.LoadedEnabled:
            lblStatus.Text = Resources.strings.TaskSchedulerStatusEnabled;
            break;
          case LastStatus.Saved:
            lblStatus.Text =  Resources.strings.TaskSchedulerAdded;
            break;
          case LastStatus.Removed:
            lblStatus.Text =  Resources.strings.TaskSchedulerRemoved;
            break;
          default:
            return;
        }
      }
    }

    private void btnActivateTask_Click(object sender, EventArgs e)
    {
      // When Save reports false, the label, the status and the button states are all left as they
      // were.
      if (TaskControl.Save(sender, e))
      {
        lblStatus.Text = Resources.strings.TaskSchedulerAdded;
        _lastStatus = LastStatus.Saved;
        EnableButtons(_lastStatus);
      }
    }

    private void btnRemoveScheduledTask_Click(object sender, EventArgs e)
    {
      // Looks up the name under both languages, so a task saved under either language can be
      // removed.
      string taskName = GetCleaningTask();
      // If neither language's task exists, the click does nothing: no delete, no label change and
      // no reload.
      if (TaskManager.ExistsCleaningTask(taskName))
      {
        TaskManager.DeleteTask(taskName);

        lblStatus.Text = Resources.strings.TaskSchedulerRemoved;
        _lastStatus = LastStatus.Removed;

        // Reloading replaces the task control, because the one being edited belonged to the
        // deleted task.
        SchedulerControl_Load(sender, e);
      }
    }

    /// <summary>
    /// This field holds the outcome of the last load, save or remove. It drives both the remove
    /// button state and the label text after a culture change, and its default value 0 is
    /// LoadedDisabled.
    /// </summary>
    private LastStatus _lastStatus;

    private void SchedulerControl_Load(object sender, EventArgs e)
    {
      try
      {
        // The status is reset at the start of each load. If building the editor then fails, the
        // finally block still disables the remove button.
        _lastStatus = LastStatus.LoadedDisabled;

        string taskName = GetCleaningTask();

        // control bearbeiten....
        pnlTaskControl.SuspendLayout();
        // Index 0 is lblStatus, added in InitializeComponent. Index 1 is the task control from a
        // previous load, so at most one is kept.
        if (pnlTaskControl.Controls.Count > 1)
        {
          // Only index 1 is removed, so lblStatus at index 0 stays in the panel across reloads.
          pnlTaskControl.Controls.RemoveAt(1);
        }

        if (TaskManager.ExistsCleaningTask(taskName))
        {
          try
          {
            // If the task vanished after the existence check, a new unsaved task is set up
            // instead.
            _taskControl = TaskManager.EditTaskEx(taskName, PropPages.Actions);
            lblStatus.Text = Resources.strings.TaskSchedulerStatusEnabled;
            _lastStatus = LastStatus.LoadedEnabled;
          }
          catch (TaskNotFoundException ex)
          {
            Trace.WriteLine(null, TraceLevel.Warning, ex);
            CreateNewTask(taskName);
          }
        }
        else
        {
          CreateNewTask(taskName);
        }

        // If no task control could be built, this throws and the outer catch logs it.
        _taskControl.Dock = DockStyle.Fill;
        _taskControl.BackColor = System.Drawing.Color.Transparent;

        // The new editor is added after lblStatus and takes index 1, which is the slot the next
        // load removes.
        pnlTaskControl.Controls.Add(_taskControl);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(this, TraceLevel.Error, ex);
      }
      finally
      {
        // Runs even after a failure, so the button state and layout always follow the final
        // _lastStatus.
        EnableButtons(_lastStatus);
        pnlTaskControl.ResumeLayout();
      }

    }

    private void ThemeManager_SchemeChanged(object sender, EventArgs e)
    {
      // The control and both border panels take the client back colour of the active scheme, so
      // the editor's transparent background shows it.
      BackColor = ThemeManager.ColorSettings.ClientBackColor;
      pnlAction.BackColor = BackColor;
      borderPanel1.BackColor = BackColor;
    }

    #endregion Events

    /// <summary>
    /// Returns the German-named or English-named task that exists, or the German name when neither
    /// does.
    /// </summary>
    private string GetCleaningTask()
    {
      // The task list is used only to test for emptiness. When it is null or empty, the per-name
      // existence checks are skipped.
      string[] tasks = TaskManager.GetTaskList;

      string[] taskNames = new[]
        {
          string.Format(Resources.strings.TaskSchedulerNameDE, Frame.AppSettings.AppDisplayName),
          string.Format(Resources.strings.TaskSchedulerNameEN, Frame.AppSettings.AppDisplayName)
        };

      if (tasks == null || tasks.Length == 0)
      {
        return taskNames[0];
      }

      // The German name is tried first, so if tasks exist under both names, the German one is
      // returned and edited or removed.
      foreach (string name in taskNames)
      {
        if (TaskManager.ExistsCleaningTask(name))
        {
          return name;
        }
      }

      return taskNames[0];
    }

    private void CreateNewTask(string taskName)
    {
      // The scheduled run starts this executable with the "/reg" argument (FormTaskScheduler).
      _taskControl = TaskManager.CreateTaskEx(taskName, Frame.ExecutablePath, SystemControl.Frame.SCHEDULE_REGSITRYCLEAN_PARAM, PropPages.Actions);
      // A freshly created task is not yet saved, which is why the status counts as disabled and
      // the remove button is turned off.
      _lastStatus = LastStatus.LoadedDisabled;
      lblStatus.Text = Resources.strings.TaskSchedulerStatusDisabled;
    }

    /// <summary>
    /// Only the remove button depends on the status. It is disabled only when no task is known to
    /// exist.
    /// </summary>
    private void EnableButtons(LastStatus status)
    {
      // Both load outcomes and the save and remove outcomes each map to a fixed enabled state,
      // while the save button is never changed here.
      switch (status)
      {
        case LastStatus.LoadedDisabled:
        case LastStatus.Removed:
          btnRemoveScheduledTask.Enabled = false;
          break;
        case LastStatus.LoadedEnabled:
        case LastStatus.Saved:
          btnRemoveScheduledTask.Enabled = true;
          break;
        default:
          btnRemoveScheduledTask.Enabled = true;
          break;
      }
    }


    /// <summary>
    /// The components container holds the timer created in InitializeComponent, so disposing it
    /// releases that timer.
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
    /// The designer builds lblStatus as the first child of pnlTaskControl, which is the ordering
    /// that Load's index arithmetic relies on.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      tmrStart = new Timer(components);
      borderPanel1 = new BorderPanel();
      pnlTaskControl = new Panel();
      lblStatus = new System.Windows.Forms.Label();
      pnlAction = new BorderPanel();
      btnActivateTask = new GlassButton();
      btnRemoveScheduledTask = new GlassButton();
      cptAction = new Caption();
      cptTaskScheduler = new Caption();
      borderPanel1.SuspendLayout();
      pnlTaskControl.SuspendLayout();
      pnlAction.SuspendLayout();
      SuspendLayout();
      //
      // borderPanel1
      //
      borderPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      borderPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
      borderPanel1.BottomBorderSize = 1;
      borderPanel1.Controls.Add(pnlTaskControl);
      borderPanel1.LeftBorderSize = 1;
      borderPanel1.Location = new System.Drawing.Point(4, 28);
      borderPanel1.Name = "borderPanel1";
      borderPanel1.RightBorderSize = 1;
      borderPanel1.Size = new System.Drawing.Size(708, 288);
      borderPanel1.TabIndex = 60;
      borderPanel1.TopBorderSize = 1;
      //
      // pnlTaskControl
      //
      pnlTaskControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlTaskControl.Controls.Add(lblStatus);
      pnlTaskControl.Location = new System.Drawing.Point(11, 5);
      pnlTaskControl.Name = "pnlTaskControl";
      pnlTaskControl.Size = new System.Drawing.Size(684, 280);
      pnlTaskControl.TabIndex = 55;
      //
      // lblStatus
      //
      lblStatus.AutoSize = true;
      lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      lblStatus.ForeColor = System.Drawing.Color.Green;
      lblStatus.Location = new System.Drawing.Point(92, 6);
      lblStatus.Name = "lblStatus";
      lblStatus.Size = new System.Drawing.Size(45, 16);
      lblStatus.TabIndex = 58;
      lblStatus.Text = "Status";
      //
      // pnlAction
      //
      pnlAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
      pnlAction.BottomBorderSize = 1;
      pnlAction.Controls.Add(btnActivateTask);
      pnlAction.Controls.Add(btnRemoveScheduledTask);
      pnlAction.LeftBorderSize = 1;
      pnlAction.Location = new System.Drawing.Point(4, 344);
      pnlAction.Name = "pnlAction";
      pnlAction.RightBorderSize = 1;
      pnlAction.Size = new System.Drawing.Size(708, 88);
      pnlAction.TabIndex = 58;
      pnlAction.TopBorderSize = 1;
      //
      // btnActivateTask
      //
      btnActivateTask.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      btnActivateTask.Cursor = Cursors.Hand;
      btnActivateTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      btnActivateTask.Location = new System.Drawing.Point(301, 21);
      btnActivateTask.Name = "btnActivateTask";
      btnActivateTask.Size = new System.Drawing.Size(394, 55);
      btnActivateTask.TabIndex = 55;
      btnActivateTask.Tag = "";
      btnActivateTask.Text = "» Save time scheduled cleaning task »";
      btnActivateTask.UseCompatibleTextRendering = true;
      btnActivateTask.Click += btnActivateTask_Click;
      //
      // btnRemoveScheduledTask
      //
      btnRemoveScheduledTask.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      btnRemoveScheduledTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      btnRemoveScheduledTask.Location = new System.Drawing.Point(10, 21);
      btnRemoveScheduledTask.Name = "btnRemoveScheduledTask";
      btnRemoveScheduledTask.Size = new System.Drawing.Size(285, 55);
      btnRemoveScheduledTask.TabIndex = 56;
      btnRemoveScheduledTask.Text = "» Remove Task »";
      btnRemoveScheduledTask.Click += btnRemoveScheduledTask_Click;
      //
      // cptAction
      //
      cptAction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      cptAction.HeaderStyle = default(CaptionHeaderStyle);
      cptAction.Location = new System.Drawing.Point(4, 321);
      cptAction.Name = "cptAction";
      cptAction.Size = new System.Drawing.Size(708, 22);
      cptAction.TabIndex = 57;
      cptAction.Text = "Actions";
      //
      // cptTaskScheduler
      //
      cptTaskScheduler.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      cptTaskScheduler.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      cptTaskScheduler.HeaderStyle = default(CaptionHeaderStyle);
      cptTaskScheduler.Location = new System.Drawing.Point(4, 5);
      cptTaskScheduler.Name = "cptTaskScheduler";
      cptTaskScheduler.Size = new System.Drawing.Size(708, 22);
      cptTaskScheduler.TabIndex = 6;
      cptTaskScheduler.Text = "Task scheduler";
      //
      // SchedulerControl
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = System.Drawing.Color.Transparent;
      Controls.Add(borderPanel1);
      Controls.Add(pnlAction);
      Controls.Add(cptAction);
      Controls.Add(cptTaskScheduler);
      DoubleBuffered = true;
      Name = "SchedulerControl";
      Size = new System.Drawing.Size(718, 437);
      Load += SchedulerControl_Load;
      borderPanel1.ResumeLayout(false);
      pnlTaskControl.ResumeLayout(false);
      pnlTaskControl.PerformLayout();
      pnlAction.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion Methods

    /// <summary>
    /// The four values are stored as a byte. The zero value, LoadedDisabled, is also the state
    /// before any load.
    /// </summary>
    private enum LastStatus : byte
    {
      LoadedDisabled = 0,
      LoadedEnabled = 1,
      Saved = 2,
      Removed = 3,
    }
  }
}
