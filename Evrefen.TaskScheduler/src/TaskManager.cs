/*
 * Creates, edits, deletes, saves and describes scheduled tasks through the ScheduledTasks store,
 * after a license check at construction. There are two UI paths. The "Ex" methods fill an
 * embeddable TaskControl and return it. The other create and edit methods show a modal FormTask.
 * Both UI objects are created lazily, and their save events lead back to SaveTask(Task), which
 * retries with credentials taken from the user. Most overloads only build a full file path and a
 * parameter string and then forward to one core overload per path. Helper methods turn triggers,
 * weekday and month bit flags, and task status into text from the strings resource.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.TaskScheduler.Forms;
using Evrefen.TaskScheduler.Controls;
using Evrefen.Common.GetLicense;

namespace Evrefen.TaskScheduler
{
    /// <summary>
    /// Tells LicenseManager.Validate in the constructor to use EvrefenLicenseProvider for this
    /// type.
    /// </summary>
    [System.ComponentModel.LicenseProviderAttribute(typeof(EvrefenLicenseProvider))]
    public class TaskManager
    {

        /// <summary>
        /// Modal dialog backing TaskForm. It is cleared, and so disposed, when the dialog closes
        /// and at the end of every EditTask call.
        /// </summary>
        private FormTask _form;
        /// <summary>
        /// Control backing TaskControl. The parameterless SaveTask reads its MyTask without forcing
        /// it to be created.
        /// </summary>
        private TaskControl _ctl;

        /// <summary>
        /// License object returned by validation in the constructor.
        /// </summary>
        private EvrefenLicense _license;

        /// <summary>
        /// Lazily built dialog. Each new instance gets its own Closed and SaveTask handlers, so
        /// handlers are wired once per form instance.
        /// </summary>
        private FormTask TaskForm
        {
            get
            {
                if (_form == null)
                {
                    _form = new FormTask();
                    // Clearing the property on Closed disposes the used form, so the next access
                    // builds and wires a fresh one.
                    _form.Closed += _form_Closed;
                    // The event's delegate type picks SaveTask(Object, TaskEventArgs) from the
                    // overloads, so a save in the form goes through the credential-retry logic.
                    _form.SaveTask += SaveTask;
                }
                return _form;
            }
            set
            {
                // Only assigning null disposes the current form; assigning another form replaces
                // the field without disposing the old one.
                if (value == null && _form != null)
                    _form.Dispose();

                _form = value;
            }

        }

        /// <summary>
        /// Lazily built control whose TaskSaved event is routed to the same SaveTask handler as the
        /// form. The setter disposes the current control when given null and leaves the field null,
        /// so the next get creates a new control.
        /// </summary>
        private TaskControl TaskControl
        {
            get
            {
                if (_ctl == null)
                {
                    _ctl = new TaskControl();
                    _ctl.TaskSaved += SaveTask;
                }
                return _ctl;
            }
            set
            {
                if (value == null && _ctl != null)
                    _ctl.Dispose();

                _ctl = null;
            }
        }

        /// <summary>
        /// Each read opens a new ScheduledTasks, takes its names and disposes it before returning,
        /// so the array is a snapshot taken at that moment.
        /// </summary>
        public string[] GetTaskList
        {
            get
            {
                using(ScheduledTasks tasks = new ScheduledTasks())
                {
                    return tasks.GetTaskNames();
                }
            }
        }

        /// <summary>
        /// LicenseManager.Validate throws LicenseException when the provider grants no valid
        /// license, so no instance exists without one.
        /// </summary>
        public TaskManager()
        {

            _license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);

        }

        /// <summary>
        /// Clearing TaskForm disposes a form that is still held when the object is finalized.
        /// </summary>
        ~TaskManager()
        {
            TaskForm = null;
        }

        #region create task
        /// <summary>
        /// Defaults to an empty parameter and the Settings page.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string startFilePath)
        {
            return this.CreateTaskEx(taskName, startFilePath, string.Empty, PropPages.Settings);
        }

        public TaskControl CreateTaskEx(string taskName, string startFilePath, PropPages tabPages)
        {
            return this.CreateTaskEx(taskName, startFilePath, string.Empty, tabPages);
        }

        public TaskControl CreateTaskEx(string taskName, string startFilePath, string parameter)
        {
            // A null parameter becomes an empty one before reaching the core overload.
            return this.CreateTaskEx(taskName, startFilePath, parameter ?? string.Empty, PropPages.Settings);
        }

        /// <summary>
        /// Core of the control path. It checks the inputs, reuses a task that already has this name
        /// or else creates one, sets its program and arguments, and loads it into the shared
        /// TaskControl. An existing name therefore updates that task instead of failing, unlike
        /// CreateTask.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string startFilePath, string parameter, PropPages tabPages)
        {
            ScheduledTasks tasks = null;
            Task newTask = null;

            // Null or empty name and path are rejected here, while the directory-based overloads
            // only check for null.
            if (string.IsNullOrEmpty(taskName))
                throw new ArgumentNullException(strings.T90003);
            if (string.IsNullOrEmpty(startFilePath))
                throw new ArgumentNullException(strings.T90005);
            // The program file must exist when the call is made. The exception message carries
            // only the file name, while the full path goes into the exception's FileName.
            if (!System.IO.File.Exists(startFilePath))
                throw new System.IO.FileNotFoundException(string.Format(strings.T20011, System.IO.Path.GetFileName(startFilePath)), startFilePath);

            tasks = new ScheduledTasks();
            // The name is passed to the store as given, with no ".job" added, unlike OpenTask and
            // the edit methods.
            newTask = tasks.OpenTask(taskName);
            if (newTask == null)
                newTask = tasks.CreateTask(taskName);

            if (newTask == null)
                throw new TaskNotFoundException(strings.T90001, taskName);

            // A parameter that already starts with a double quote is stored unchanged; anything
            // else is wrapped whole. For example, abc becomes "abc", and "a" "b" stays as it is.
            if(parameter != null && parameter.StartsWith("\""))
                newTask.Parameters = parameter;
            else
                newTask.Parameters = "\"" + parameter + "\"";
            newTask.ApplicationName = startFilePath;
            // Passes true here, where the edit path passes false. Reading TaskControl creates the
            // control on first use.
            TaskControl.Show(newTask, tabPages, true);

            // Returns the same control instance every time until it is cleared, so callers host
            // and reuse a single control.
            return this.TaskControl;
        }

        /// <summary>
        /// Quotes each trimmed element and adds a space after it. For example, {" a ", "b c"}
        /// becomes "a" "b c" followed by a space, which starts with a quote and so is stored
        /// unchanged by the core overload.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string startFilePath, string[] parameters)
        {
            string paramString = null;

            if (parameters != null)
                foreach (string param in parameters)
                    paramString = paramString + "\"" + param.Trim() + "\" ";

            return this.CreateTaskEx(taskName, startFilePath, paramString, PropPages.Settings);
        }

        /// <summary>
        /// Joins trimmed elements without quotes. For example, {"a", "b"} gives a b followed by a
        /// space, which does not start with a quote, so the core overload stores "a b " with the
        /// whole string in one pair of quotes.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string startFilePath, string[] parameters, PropPages tabPages)
        {
            string paramString = null;

            if (parameters != null)
                foreach (string param in parameters)
                    paramString = paramString + param.Trim() + " ";

            return this.CreateTaskEx(taskName, startFilePath, paramString, tabPages);
        }

        /// <summary>
        /// Builds the full path by adding a backslash only when the directory lacks one. For
        /// example, C:\Tools with run.exe gives C:\Tools\run.exe. Only null is rejected here; an
        /// empty name is caught in the core overload.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string directory, string fileName, string parameter)
        {
            if (taskName == null)
                throw new ArgumentNullException(strings.T90003);
            if (directory == null)
                throw new ArgumentNullException(strings.T90004);
            if (fileName == null)
                throw new ArgumentNullException(strings.T90005);

            if (!directory.EndsWith("\\"))
                directory = directory + "\\";

            return this.CreateTaskEx(taskName, directory + fileName, parameter, PropPages.Settings);
        }

        /// <summary>
        /// Same path building as the overload above, but forwards the caller's tab pages instead of
        /// Settings.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string directory, string fileName, string parameter, PropPages tabPages)
        {
            if (taskName == null)
                throw new ArgumentNullException(strings.T90003);
            if (directory == null)
                throw new ArgumentNullException(strings.T90004);
            if (fileName == null)
                throw new ArgumentNullException(strings.T90005);

            if (!directory.EndsWith("\\"))
                directory = directory + "\\";

            return this.CreateTaskEx(taskName, directory + fileName, parameter, tabPages);
        }

        /// <summary>
        /// Uses the Settings page and leaves the checks and quoting to the overload below.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string directory, string fileName, string[] parameters)
        {
            return this.CreateTaskEx(taskName, directory, fileName, parameters, PropPages.Settings);
        }

        /// <summary>
        /// Throws NullReferenceException rather than ArgumentNullException for null name, directory
        /// or file name, so callers catching only ArgumentNullException will not see these.
        /// Elements are quoted one by one, as in the three-argument array overload.
        /// </summary>
        public TaskControl CreateTaskEx(string taskName, string directory, string fileName, string[] parameters, PropPages tabPages)
        {
            string paramString = null;

            if (taskName == null)
                throw new NullReferenceException(strings.T90003);
            if (directory == null)
                throw new NullReferenceException(strings.T90004);
            if (fileName == null)
                throw new NullReferenceException(strings.T90005);

            if (directory != null && !directory.EndsWith("\\"))
                directory = directory + "\\";

            if (parameters != null)
                foreach (string param in parameters)
                    paramString = paramString + "\"" + param.Trim() + "\" ";

            return this.CreateTaskEx(taskName, directory + fileName, paramString, tabPages);
        }

        #region edit task
        /// <summary>
        /// Opens the named task on the Settings page.
        /// </summary>
        public TaskControl EditTaskEx(string taskName)
        {
            return this.EditTaskEx(taskName, PropPages.Settings);
        }

        /// <summary>
        /// Loads an existing task into the shared TaskControl. It fails with TaskException when the
        /// store lists no tasks at all, and with TaskNotFoundException when the name is not listed
        /// or cannot be opened.
        /// </summary>
        public TaskControl EditTaskEx(string taskName, PropPages tabPages)
        {
            string[] aList = null;
            ScheduledTasks tasks = null;
            string taskWithExt = null;
            Task updateTask = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90002);

            tasks = new ScheduledTasks();
            aList = tasks.GetTaskNames();
            if (aList == null || aList.Length == 0)
                throw new TaskException(strings.T90000);

            // Adds ".job" unless the name already ends with it, in any case, because listed names
            // are compared with the extension. For example, Backup becomes Backup.job.
            if(taskName.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                taskWithExt = taskName;
            else
                taskWithExt = string.Format("{0}.job", taskName);

            // Matches case-insensitively against the listed names, so backup.JOB finds Backup.job;
            // the opened name keeps the caller's casing.
            if (Array.Exists(aList, delegate(string listTaskName) { return string.Compare(listTaskName, taskWithExt, true) == 0; }))
            {
                updateTask = tasks.OpenTask(taskWithExt);
                if (updateTask == null)
                    throw new TaskNotFoundException(strings.T90001, taskName);

                try
                {
                    // Passes false to mark an existing task, where the create path passes true.
                    TaskControl.Show(updateTask, tabPages, false);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                return TaskControl;
            }

            // Reached only when no listed name matches.
            throw new TaskNotFoundException(strings.T90001, taskName);
        }

        #endregion

        #region manual create/edit task
        /// <summary>
        /// Opens the modal dialog with no task preset; the TaskForm getter creates and wires the
        /// form if needed.
        /// </summary>
        public void CreateTask()
        {
            this.TaskForm.ShowDialog();
        }

        public void CreateTask(string taskName, string startFilePath)
        {
            this.CreateTask(taskName, startFilePath, string.Empty);
        }

        /// <summary>
        /// Core of the dialog create path. Unlike CreateTaskEx, it refuses a name that already
        /// opens as a task and throws TaskException. Only null is checked for name and path here,
        /// not empty.
        /// </summary>
        public void CreateTask(string taskName, string startFilePath, string parameter)
        {
            ScheduledTasks tasks = null;
            Task newTask = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90003);
            if (startFilePath == null)
                throw new ArgumentNullException(strings.T90005);
            if (!System.IO.File.Exists(startFilePath))
                throw new System.IO.FileNotFoundException(string.Format(strings.T20011, System.IO.Path.GetFileName(startFilePath)), startFilePath);

            tasks = new ScheduledTasks();
            newTask = tasks.OpenTask(taskName);
            // The existence check uses the name exactly as given, with no ".job" added.
            if (newTask != null)
                throw new TaskException(strings.T90008);

            newTask = tasks.CreateTask(taskName);

            if (newTask == null)
                throw new TaskNotFoundException(strings.T90001, taskName);

            // Same quoting rule as CreateTaskEx: text starting with a double quote is kept, and
            // anything else is wrapped in one pair of quotes.
            if(parameter != null && parameter.StartsWith("\""))
                newTask.Parameters = parameter;
            else
                newTask.Parameters = "\"" + parameter + "\"";

            newTask.ApplicationName = startFilePath;
            // Blocks until the dialog closes; saving happens through the form's SaveTask event,
            // and closing clears the form through _form_Closed.
            this.TaskForm.ShowDialog(newTask, PropPages.Settings, true);
        }

        /// <summary>
        /// Quotes each trimmed element and follows it with a space, so the joined text starts with
        /// a quote and is stored unchanged.
        /// </summary>
        public void CreateTask(string taskName, string startFilePath, string[] parameters)
        {
            string paramString = null;

            if (parameters != null)
                foreach (string param in parameters)
                    paramString = paramString + "\"" + param.Trim() + "\" ";

            this.CreateTask(taskName, startFilePath, paramString);
        }

        /// <summary>
        /// Adds a backslash between directory and file name when the directory lacks one, then
        /// forwards.
        /// </summary>
        public void CreateTask(string taskName, string directory, string fileName, string parameter)
        {
            if (taskName == null)
                throw new ArgumentNullException(strings.T90003);
            if (directory == null)
                throw new ArgumentNullException(strings.T90004);
            if (fileName == null)
                throw new ArgumentNullException(strings.T90005);

            if (!directory.EndsWith("\\"))
                directory = directory + "\\";

            this.CreateTask(taskName, directory + fileName, parameter);
        }

        /// <summary>
        /// Unlike the three-argument array overload, this joins elements without quotes. For
        /// example, {"x", "y"} becomes x y followed by a space, which the core then wraps in a
        /// single pair of quotes.
        /// </summary>
        public void CreateTask(string taskName, string directory, string fileName, string[] parameters)
        {
            string paramString = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90003);
            if (directory == null)
                throw new ArgumentNullException(strings.T90004);
            if (fileName == null)
                throw new ArgumentNullException(strings.T90005);

            if (directory != null && !directory.EndsWith("\\"))
                directory = directory + "\\";

            if (parameters != null)
                foreach (string param in parameters)
                    paramString = paramString + param.Trim() + " ";

            this.CreateTask(taskName, directory + fileName, paramString);
        }

        /// <summary>
        /// Edits on the Settings page in this library's dialog.
        /// </summary>
        public void EditTask(string taskName)
        {
            this.EditTask(taskName, PropPages.Settings, false);
        }

        /// <summary>
        /// Lets the caller choose the task's own property sheet instead of this library's dialog.
        /// </summary>
        public void EditTask(string taskName, bool openSystemTaskScheduler)
        {
            this.EditTask(taskName, PropPages.Settings, openSystemTaskScheduler);
        }

        /// <summary>
        /// Edits an existing task either in the task's own property sheet or in the modal form. The
        /// finally block clears TaskForm on every exit, including exceptions, so each call leaves
        /// no form behind.
        /// </summary>
        public void EditTask(string taskName, PropPages tabPages, bool openSystemTaskScheduler)
        {
            string[] aList = null;
            ScheduledTasks tasks = null;
            bool exists = false;
            string taskWithExt = null;
            Task updateTask = null;

            try
            {

                if (taskName == null)
                    throw new ArgumentNullException(strings.T90002);

                tasks = new ScheduledTasks();
                aList = tasks.GetTaskNames();
                if (aList == null || aList.Length == 0)
                    throw new TaskException(strings.T90000);

                // Lowercases before adding ".job", so Backup becomes backup.job; the lookup below
                // ignores case either way.
                if (!taskName.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                    taskWithExt = taskName.ToLower() + ".job";
                else
                    taskWithExt = taskName.ToLower();

                foreach (string s in aList)
                    if (string.Compare(s, taskWithExt, true) == 0)
                    {
                        exists = true;
                        break;
                    }

                if (exists)
                {
                    updateTask = tasks.OpenTask(taskWithExt);
                    if (updateTask == null)
                        throw new TaskNotFoundException(strings.T90001, taskName);

                    // The property sheet path closes the task handle after the sheet returns and
                    // skips the form entirely.
                    if (openSystemTaskScheduler)
                    {
                        updateTask.DisplayPropertySheet(tabPages);
                        updateTask.Close();
                        return;
                    }

                    try
                    {
                        // Passes false so the form treats the task as an existing one.
                        this.TaskForm.ShowDialog(updateTask, tabPages, false);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    return;
                }

                // Reached only when no listed name matches the normalized name.
                throw new TaskNotFoundException(strings.T90001, taskName);

            }
            finally
            {
                // Setting TaskForm to null disposes the current form, so the next call builds a
                // new one.
                this.TaskForm = null;
            }
        }
        #endregion

        /// <summary>
        /// Static, so it lists task names without a TaskManager instance; unlike GetTaskList it
        /// does not dispose the ScheduledTasks it creates.
        /// </summary>
        public static string[] TaskList()
        {
            ScheduledTasks tasks = new ScheduledTasks();
            return tasks.GetTaskNames();
        }

        #endregion

        /// <summary>
        /// Deletes by the name as given, without adding ".job". It opens the task first so that a
        /// missing name raises TaskNotFoundException, then hands the task to the private overload.
        /// </summary>
        public void DeleteTask(string deletedTask)
        {
            Task delTask = null;
            ScheduledTasks tasks = null;

            try
            {
                if (deletedTask == null)
                    throw new ArgumentNullException(strings.T90002);

                tasks = new ScheduledTasks();
                if (tasks == null)
                    throw new TaskNotFoundException(strings.T90007);

                delTask = tasks.OpenTask(deletedTask);
                if (delTask == null)
                    throw new TaskNotFoundException(strings.T90001, deletedTask);

                // The private overload deletes through its own ScheduledTasks instance, using the
                // opened task's Name.
                this.DeleteTask(delTask);

            }
            finally
            {
                // Disposes the store and closes the opened task handle whether the delete
                // succeeded or threw.
                if (tasks != null)
                    tasks.Dispose();
                tasks = null;

                if (delTask != null)
                    delTask.Close();
                delTask = null;
            }
        }

        /// <summary>
        /// Deletes a task by its Name. This is also the rollback that SaveTask uses for a new task
        /// whose save failed.
        /// </summary>
        private void DeleteTask(Task deletedTask)
        {
            ScheduledTasks tasks = null;

            try
            {
                if (deletedTask == null)
                    throw new TaskException(strings.T90003);

                try
                {
                    tasks = new ScheduledTasks();
                    tasks.DeleteTask(deletedTask.Name);

                    return;

                }
                catch (System.Runtime.InteropServices.COMException exTask)
                {
                    // The wrapper carries the COM error code and the COM exception's
                    // InnerException, not the COMException itself.
                    throw new TaskCOMException(strings.T90006, exTask.ErrorCode, exTask.InnerException);
                }

            }
            finally
            {
                if (tasks != null)
                    tasks.Dispose();
                tasks = null;
            }
        }

        /// <summary>
        /// Saves the task now held by the control. It does nothing if the control was never
        /// created, because it reads the field instead of the lazy property.
        /// </summary>
        public void SaveTask()
        {
            if (_ctl != null)
                SaveTask(_ctl.MyTask);
        }

        /// <summary>
        /// Handler for the form and control save events. A null event argument is ignored.
        /// </summary>
        internal void SaveTask(Object sender, TaskEventArgs e)
        {
            if (e != null)
                SaveTask(e.Task);
        }

        /// <summary>
        /// Any failure of the first save is taken as missing credentials. The user is asked for a
        /// password, the account is set to the current Windows user name, and the task is saved
        /// again. If that second save fails, a task that did not exist before is deleted so no
        /// unsaveable job stays registered, while an edited task is kept, and a TaskException with
        /// the task name and cause is thrown.
        /// </summary>
        internal void SaveTask(Task savedTask)
        {
            FormPassword frmPassword = null;

            if (savedTask == null)
                throw new TaskException(strings.T90003);

            // Computed before any save so that the rollback below depends on whether the task
            // existed before this call. OpenTask normalizes the name, and a null result counts as
            // new.
            bool isNewTask = OpenTask(savedTask.Name) == null;

            try
            {
                savedTask.Save();
            }
            catch
            {
                // The password dialog's ShowDialog result is passed as the password, and the
                // current Windows user name becomes the account.
                frmPassword = new FormPassword();

                savedTask.SetAccountInformation(Environment.UserName, frmPassword.ShowDialog());
                frmPassword.Dispose();
                frmPassword = null;
                // Lets pending window messages be processed after the password dialog closes and
                // before the second save runs.
                Application.DoEvents();

                try
                {
                    savedTask.Save();
                }
                catch (Exception ex)
                {
                    //zruseni not validniho jobu
                    if (isNewTask)
                        DeleteTask(savedTask);

                    // The new exception's message holds the task name and the cause's message; the
                    // original exception is not attached as an inner exception.
                    throw new TaskException(string.Format(strings.T90009, savedTask.Name, ex.Message));
                }
            }

        }

        /// <summary>
        /// Normalizes the name to lowercase with a ".job" extension, for example Backup.JOB to
        /// backup.job, then opens it in a new store instance.
        /// </summary>
        public Task OpenTask(string taskName)
        {
            string jobName = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90002);

            if (!taskName.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                jobName = taskName.ToLower() + ".job";
            else
                jobName = taskName.ToLower();

            ScheduledTasks tasks = new ScheduledTasks();
            return tasks.OpenTask(jobName);
        }

        /// <summary>
        /// Uses the same name normalization as OpenTask, then describes the task's triggers.
        /// </summary>
        public string GetTriggerSettings(string taskName)
        {
            string jobName = null;
            Task task = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90002);

            if (!taskName.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                jobName = taskName.ToLower() + ".job";
            else
                jobName = taskName.ToLower();

            ScheduledTasks tasks = new ScheduledTasks();
            task = tasks.OpenTask(jobName);

            return GetTriggerSettings(task.Triggers);
        }

        /// <summary>
        /// Describes only the first trigger whose exact type is recognized, since every matching
        /// branch breaks out of the loop; unrecognized triggers are passed over. A null list gives
        /// an empty string, while a list with no recognized trigger gives null. The checks use
        /// GetType() == typeof, so subclasses of these trigger types are not matched.
        /// </summary>
        public string GetTriggerSettings(TriggerList trigList)
        {
            string outString = null;
            DailyTrigger dailyTrig = null;
            WeeklyTrigger weeklyTrig = null;
            MonthlyTrigger monthlyTrig = null;
            MonthlyDOWTrigger monthlyDOWTrig = null;
            RunOnceTrigger onceTrig = null;

            if (trigList == null)
                return string.Empty;

            foreach (Trigger trigger in trigList)
            {
                if (trigger.GetType() == typeof(DailyTrigger))
                {
                    dailyTrig = (DailyTrigger)trigger;
                    outString = string.Format(strings.T30003,
                        this.StartTimeToString(dailyTrig.StartHour, dailyTrig.StartMinute), dailyTrig.BeginDate.ToShortDateString());
                    dailyTrig = null;
                    break;
                }
                else if (trigger.GetType() == typeof(WeeklyTrigger))
                {
                    weeklyTrig = (WeeklyTrigger)trigger;
                    // An interval of one week uses the format without an interval; other intervals
                    // are inserted as the second format argument.
                    if (weeklyTrig.WeeksInterval == 1)
                    {
                        outString = string.Format(strings.T40003,
                            this.StartTimeToString(weeklyTrig.StartHour, weeklyTrig.StartMinute),
                            WeeklyDaysToString(weeklyTrig.WeekDays),
                            weeklyTrig.BeginDate.ToShortDateString());
                    }
                    else
                    {
                        outString = string.Format(strings.T40004,
                            this.StartTimeToString(weeklyTrig.StartHour, weeklyTrig.StartMinute),
                            weeklyTrig.WeeksInterval.ToString(),
                            this.WeeklyDaysToString(weeklyTrig.WeekDays),
                            weeklyTrig.BeginDate.ToShortDateString());
                    }
                    weeklyTrig = null;
                    break;
                }
                else if (trigger.GetType() == typeof(MonthlyTrigger))
                {
                    monthlyTrig = (MonthlyTrigger)trigger;
                    // Only the first entry of Days is shown, so a trigger on several days of the
                    // month shows one of them.
                    outString = string.Format(strings.T50017,
                        this.StartTimeToString(monthlyTrig.StartHour, monthlyTrig.StartMinute),
                        monthlyTrig.Days[0].ToString(),
                        this.MonthsToString(monthlyTrig.Months),
                        monthlyTrig.BeginDate.ToShortDateString());
                    monthlyTrig = null;
                    break;
                }
                else if (trigger.GetType() == typeof(MonthlyDOWTrigger))
                {
                    monthlyDOWTrig = (MonthlyDOWTrigger)trigger;
                    outString = string.Format(strings.T50018,
                        this.StartTimeToString(monthlyDOWTrig.StartHour, monthlyDOWTrig.StartMinute),
                        this.WhichWeeksToString(monthlyDOWTrig.WhichWeeks),
                        this.MonthsToString(monthlyDOWTrig.Months),
                        monthlyDOWTrig.BeginDate.ToShortDateString());
                    monthlyDOWTrig = null;
                    break;
                }
                else if (trigger.GetType() == typeof(RunOnceTrigger))
                {
                    onceTrig = (RunOnceTrigger)trigger;
                    outString = string.Format(strings.T60002,
                        this.StartTimeToString(onceTrig.StartHour, onceTrig.StartMinute),
                        onceTrig.BeginDate.ToShortDateString());
                    onceTrig = null;
                    break;
                }
                else if (trigger.GetType() == typeof(OnLogonTrigger))
                {
                    // Logon, system start and idle triggers map to fixed resource texts with no
                    // time or date.
                    outString = strings.T70050;
                    break;
                }
                else if (trigger.GetType() == typeof(OnSystemStartTrigger))
                {
                    outString = strings.T70051;
                    break;
                }
                else if (trigger.GetType() == typeof(OnIdleTrigger))
                {
                    outString = strings.T70003;
                    break;
                }

            }

            return outString;
        }

        /// <summary>
        /// Turns the low seven weekday bits into two-letter prefixes of the resource day names. It
        /// tests the bits from 64 down to 1 and prepends each match, so the output ends in bit
        /// order from 1 upward with a trailing ", ". For example, flags 34 (32 + 2) give the T50010
        /// prefix, then the T50014 prefix, each followed by ", ".
        /// </summary>
        private string WeeklyDaysToString(DaysOfTheWeek daysEnum)
        {
            string outString = string.Empty;
            // Casting to byte keeps only the low eight bits of the enum value.
            byte days = (byte)((short)daysEnum);
            int cnt = 6;
            byte dowNumber = 0;

            while (days > 0)
            {
                switch (cnt)
                {
                    case 6:
                        dowNumber = 64;
                        // Higher bits are already removed, so days is at least dowNumber exactly
                        // when this bit is set.
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50015.Substring(0, 2), outString);
                        }
                        break;
                    case 5:
                        dowNumber = 32;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50014.Substring(0, 2), outString);
                        }
                        break;
                    case 4:
                        dowNumber = 16;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50013.Substring(0, 2), outString);
                        }
                        break;
                    case 3:
                        dowNumber = 8;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50012.Substring(0, 2), outString);
                        }
                        break;
                    case 2:
                        dowNumber = 4;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50011.Substring(0, 2), outString);
                        }
                        break;
                    case 1:
                        dowNumber = 2;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50010.Substring(0, 2), outString);
                        }
                        break;
                    case 0:
                        dowNumber = 1;
                        if (days - dowNumber > -1)
                        {
                            days -= dowNumber;
                            outString = string.Format("{0}, {1}", strings.T50009.Substring(0, 2), outString);
                        }
                        break;
                }

                // The loop ends as soon as days reaches 0, so lower bits that are not set are
                // never visited.
                cnt--;
            }

            return outString;
        }

        /// <summary>
        /// Month version of the weekday decoding: bits 2048 down to 1 map to three-letter prefixes
        /// of T80012 down to T80001 and are prepended. For example, 5 (4 + 1) gives the T80001
        /// prefix, then the T80003 prefix, each followed by ", ".
        /// </summary>
        private string MonthsToString(MonthsOfTheYear monthsOfYear)
        {
            string outString = string.Empty;
            short monthsInt = (short)monthsOfYear;
            int cnt = 11;
            short monthNumber = 0;

            while (monthsInt > 0)
            {
                switch (cnt)
                {
                    case 11:
                        monthNumber = 2048;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80012.Substring(0, 3), outString);
                        }
                        break;
                    case 10:
                        monthNumber = 1024;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80011.Substring(0, 3), outString);
                        }
                        break;
                    case 9:
                        monthNumber = 512;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80010.Substring(0, 3), outString);
                        }
                        break;
                    case 8:
                        monthNumber = 256;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80009.Substring(0, 3), outString);
                        }
                        break;
                    case 7:
                        monthNumber = 128;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80008.Substring(0, 3), outString);
                        }
                        break;
                    case 6:
                        monthNumber = 64;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80007.Substring(0, 3), outString);
                        }
                        break;
                    case 5:
                        monthNumber = 32;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80006.Substring(0, 3), outString);
                        }
                        break;
                    case 4:
                        monthNumber = 16;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80005.Substring(0, 3), outString);
                        }
                        break;
                    case 3:
                        monthNumber = 8;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80004.Substring(0, 3), outString);
                        }
                        break;
                    case 2:
                        monthNumber = 4;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80003.Substring(0, 3), outString);
                        }
                        break;
                    case 1:
                        monthNumber = 2;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80002.Substring(0, 3), outString);
                        }
                        break;
                    case 0:
                        monthNumber = 1;
                        if (monthsInt - monthNumber > -1)
                        {
                            monthsInt -= monthNumber;
                            outString = string.Format("{0}, {1}", strings.T80001.Substring(0, 3), outString);
                        }
                        break;
                }

                cnt--;
            }

            return outString;
        }

        /// <summary>
        /// Maps week numbers 1 to 5 to resource texts; any other value gives an empty string.
        /// </summary>
        private string WhichWeeksToString(short whichWeek)
        {
            string outString = string.Empty;
            switch (whichWeek)
            {
                case 1:
                    outString = strings.T50004;
                    break;
                case 2:
                    outString = strings.T50005;
                    break;
                case 3:
                    outString = strings.T50006;
                    break;
                case 4:
                    outString = strings.T50007;
                    break;
                case 5:
                    outString = strings.T50008;
                    break;
            }

            return outString;
        }

        /// <summary>
        /// Pads hour and minute to two digits. For example, 7 and 5 give 07:05, and 14 and 30 give
        /// 14:30.
        /// </summary>
        private string StartTimeToString(short hour, short minutes)
        {
            string outTime = string.Empty;
            if (hour < 10)
            {
                outTime = "0" + hour.ToString();
            }
            else
            {
                outTime = hour.ToString();
            }

            outTime += ":";

            if (minutes < 10)
            {
                outTime += "0" + minutes.ToString();
            }
            else
            {
                outTime += minutes.ToString();
            }

            return outTime;
        }

        /// <summary>
        /// Normalizes the name like OpenTask. A task the store cannot open reaches GetStatus(Task)
        /// as null and causes ArgumentNullException.
        /// </summary>
        public string GetStatus(string taskName)
        {
            string jobName = null;
            Task task = null;

            if (taskName == null)
                throw new ArgumentNullException(strings.T90002);

            if (!taskName.EndsWith(".job", StringComparison.InvariantCultureIgnoreCase))
                jobName = taskName.ToLower() + ".job";
            else
                jobName = taskName.ToLower();

            task = new ScheduledTasks().OpenTask(jobName);
            return GetStatus(task);
        }

        public string GetStatus(Task theTask)
        {
            if (theTask == null)
                throw new ArgumentNullException(strings.T90002);

            return TaskStatusToString(theTask.Status);
        }

        /// <summary>
        /// Maps each listed TaskStatus member to its resource text; any other value gives an empty
        /// string.
        /// </summary>
        private string TaskStatusToString(TaskStatus statusEnum)
        {
            string outString = string.Empty;
            switch (statusEnum)
            {
                case TaskStatus.Disabled:
                    outString = strings.T11000;
                    break;
                case TaskStatus.NeverRun:
                    outString = strings.T11001;
                    break;
                case TaskStatus.NoMoreRuns:
                    outString = strings.T11002;
                    break;
                case TaskStatus.NoTriggers:
                    outString = strings.T11003;
                    break;
                case TaskStatus.NoTriggerTime:
                    outString = strings.T11004;
                    break;
                case TaskStatus.NotScheduled:
                    outString = strings.T11005;
                    break;
                case TaskStatus.Ready:
                    outString = strings.T11006;
                    break;
                case TaskStatus.Running:
                    outString = strings.T11007;
                    break;
                case TaskStatus.Terminated:
                    outString = strings.T11008;
                    break;
            }

            return outString;
        }

        /// <summary>
        /// Clearing the property disposes the closed form, so the next use of TaskForm builds and
        /// wires a new one.
        /// </summary>
        private void _form_Closed(Object sender, EventArgs e)
        {
            this.TaskForm = null;
        }

        /// <summary>
        /// True when any current task name contains taskName as a substring, ignoring case. For
        /// example, Clean matches DailyCleanup.job. Null names in the list count as no match, and
        /// each call reads a new list from the store through GetTaskList.
        /// </summary>
        public bool ExistsCleaningTask(string taskName)
        {
            return Array.Exists<string>(GetTaskList, delegate(string name) { return name == null ? false : name.IndexOf(taskName, StringComparison.InvariantCultureIgnoreCase) > -1 ? true : false; });
        }
    }
}
