/*
 * Shows a borderless start-up window with the program name, version or beta build and logo, and
 * moves module names from a shared queue into a label and progress bar on a 25 ms timer. After 750
 * ms a second timer creates the main form once. When that form reports that its setup is finished,
 * the splash hides itself, shows the main form and creates a processor-load watcher whose averaged
 * readings are written into the main form. The nested watcher runs one sampler per
 * performance-counter process instance: each polls on a Windows Forms timer, keeps the last 25
 * readings in a ring and raises events with their mean, the amount over the limit, or a saturation
 * signal. Closing the main form closes and disposes the splash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ErrorLogging;
using NeedfulThings;
using ProgrammGerüst;


namespace EBS20MPreRelease
{
  public class SplashScreen : Form
  {
    /// <summary>
    /// Shared across the program: other code enqueues module names, and AssemblyLoadTimer_Tick
    /// dequeues them on the UI thread, so each name is shown once and then removed.
    /// </summary>
    public static Queue<string> AssemblyLoaded = new Queue<string>();
    /// <summary>
    /// Owns the per-process samplers, keyed by counter instance name, and re-raises their load,
    /// over-limit and saturation events under its own events, so subscribers need only this object.
    /// </summary>
    public class CPULoadWatcher
    {
      public delegate void CPULoadChangedEventHandler(CPULoadEventArgs e);

      /// <summary>
      /// Carries one reading: the sampler number, the load in percent (the ring mean when it comes
      /// from the timer path) and free memory in megabytes.
      /// </summary>
      public class CPULoadEventArgs
      {
        private UInt16 mCPU;
        public UInt16 CPU
        {
          get
          {
            return mCPU;
          }
        }
        private Double mCPULoad;
        public Double CPULoad
        {
          get
          {
            return mCPULoad;
          }
        }
        private Double dbl_FreeMemory;
        public Double FreeMemory
        {
          get
          {
            return dbl_FreeMemory;
          }
        }
        public CPULoadEventArgs(UInt16 CurrCPU, Double CurrCPULoad, Double CurrFreeMemory)
        {
          mCPU = CurrCPU;
          mCPULoad = CurrCPULoad;
          dbl_FreeMemory = CurrFreeMemory;
        }
      }

      /// <summary>
      /// Samples one process instance; Start must run before the first tick, because the tick reads
      /// both counters that Start creates.
      /// </summary>
      private class Watcher
      {
        public delegate void ChangedEventHandler(CPULoadEventArgs e);

        /// <summary>
        /// Ring size. Once 25 readings are held, each new one overwrites the oldest.
        /// </summary>
        private int priv_i32_MaximaleAnzahlDerCPULastWerteImArray = 25;

        /// <summary>
        /// Index of the slot to overwrite next once the ring is full; it stays 0 while the list is
        /// still filling.
        /// </summary>
        private int priv_i32_CPULastZeiger;
        private System.Collections.ArrayList priv_arr_CPULast;

        /// <summary>
        /// Set to 0 in the constructor and never changed afterwards, so every event from this
        /// sampler reports sampler number 0.
        /// </summary>
        private UInt16 mCPU;
        private Int32 mInterval;
        private bool mAbort = false;
        private PerformanceCounter PerfCounter = null;
        private PerformanceCounter MemoryPerformanceCounter = null;
        private Timer mTimer = null;
        private Double priv_dbl_MaximalZulässigeAuslastungsgrenze = 0;
        /// <summary>
        /// Accepts 0 to 100 inclusive and throws otherwise; the constructor writes the field
        /// directly, so that check applies only to later changes.
        /// </summary>
        public Double MaximalZulässigeAuslastungsgrenze
        {
          get { return priv_dbl_MaximalZulässigeAuslastungsgrenze; }
          set
          {
            if ((value <= 100) && (value >= 0))
            {
              priv_dbl_MaximalZulässigeAuslastungsgrenze = value;
            }
            else
            {
              throw new Exception(String.Format("The Maximum CPU Load can only be between 0 and 100 %!\nA value of {0} is not allowed!", value));
            }

          }
        }

        /// <summary>
        /// Appends until Count reaches the capacity of 25, then overwrites in a ring. Example: the
        /// 26th reading replaces index 0 and the pointer moves to 1; the 50th replaces index 24 and
        /// the pointer wraps back to 0.
        /// </summary>
        private void CPULastWertHinzufügen(Double param_dbl_CPULast)
        {
          try
          {
            // Because Add is only called while Count is below Capacity, the list never grows past
            // 25.
            if (priv_arr_CPULast.Count < priv_arr_CPULast.Capacity)
            {
              priv_arr_CPULast.Add(param_dbl_CPULast);
            }
            else
            {
              priv_arr_CPULast[priv_i32_CPULastZeiger] = param_dbl_CPULast;
              priv_i32_CPULastZeiger++;
              if (priv_i32_CPULastZeiger >= priv_arr_CPULast.Capacity)
              {
                priv_i32_CPULastZeiger = 0;
              }
            }
          }
          catch (Exception)
          {
            
          }
          
        }
        /// <summary>
        /// Arithmetic mean of the readings held. Example: 10, 20 and 30 give 20. With no readings
        /// it is 0/0, which is NaN for a double; the tick always adds a reading before reading
        /// this, so that case does not come up there.
        /// </summary>
        private Double CPULastImMittel
        {
          get
          {
            Double dbl_Mittelwert = 0;
            for (Int16 lcv_Zähler = 0; lcv_Zähler < priv_arr_CPULast.Count; lcv_Zähler++)
            {
              dbl_Mittelwert = dbl_Mittelwert + Convert.ToDouble(priv_arr_CPULast[lcv_Zähler]);
            }
            dbl_Mittelwert = dbl_Mittelwert / priv_arr_CPULast.Count;

            return dbl_Mittelwert;
          }
        }
        /// <summary>
        /// Fixes the ring capacity before any reading is added; the instance name picks which
        /// process the counter reads.
        /// </summary>
        public Watcher(string param_str_ApplicationName, Int32 param_i32_Interval, Double param_dbl_MaximaleCPUAuslastung)
        {
          this.priv_str_ApplicationName = param_str_ApplicationName;
          this.mCPU = 0;
          this.mInterval = param_i32_Interval;
          this.priv_dbl_MaximalZulässigeAuslastungsgrenze = param_dbl_MaximaleCPUAuslastung;
          priv_arr_CPULast = new System.Collections.ArrayList();
          priv_arr_CPULast.Capacity = priv_i32_MaximaleAnzahlDerCPULastWerteImArray;
        }
        public event ChangedEventHandler Changed;
        DateTime _dt_LetzterZeitpunkt = new DateTime();
        double _dbl_LetzteCPUAuslastung = new double();

        public event EventHandler evh_CPULastÜberschritten;
        public event EventHandler evh_CPUBlockiert;

        private string priv_str_ApplicationName;

        /// <summary>
        /// The timer is a Windows Forms timer, so ticks run on the UI thread and may touch controls
        /// from event handlers. Rate counters return 0 on their first NextValue, so the first
        /// reading in the ring is 0 and pulls the early mean down.
        /// </summary>
        public void Start()
        {
          _dt_LetzterZeitpunkt = DateTime.UtcNow;
          _dbl_LetzteCPUAuslastung = 0;
          PerfCounter = new PerformanceCounter("Process", "% Processor Time", priv_str_ApplicationName, true);
          // Available Bytes is machine-wide, not per process; the tick converts it to megabytes.
          MemoryPerformanceCounter = new PerformanceCounter("Memory", "Available Bytes");
          Timer t = new Timer();
          mTimer = t;

          t.Interval = mInterval;
          t.Tick += _Timer_Tick;
          t.Start();
        }

        /// <summary>
        /// Detaches itself while it works, so a nested tick cannot run a second sample, and
        /// reattaches at the end unless Abort was called.
        /// Abort stops and disposes the timer, which ends the sampling.
        /// </summary>
        private void _Timer_Tick(object sender, EventArgs e)
        {
          Timer t = (sender as Timer);
          t.Interval = mInterval;

          t.Tick -= _Timer_Tick;
          
          Double dbl_FreeMemory = 0;
          Double dbl_CPUAuslastung = 0; 
          try
          {
            UInt16 mCPU = this.mCPU;
            dbl_CPUAuslastung = PerfCounter.NextValue();
            // Bytes to megabytes. Example: 2147483648 / 1024 / 1024 = 2048.
            dbl_FreeMemory = MemoryPerformanceCounter.NextValue() / 1024f / 1024f;
            CPULastWertHinzufügen(dbl_CPUAuslastung);
            // A mean above 99 counts as saturated and raises only evh_CPUBlockiert; no load event
            // is sent for that reading.
            if (CPULastImMittel <= 99)
            {
              // Check if we have exceeded the CPU Usage
              if (CPULastImMittel >= MaximalZulässigeAuslastungsgrenze)
              {
                // The payload is sampler number, limit, mean and excess. Example: limit 40 and
                // mean 55 give 15. The Changed event below still fires after it.
                Functions.RaiseEvent(this.evh_CPULastÜberschritten, new object[] { this.mCPU, MaximalZulässigeAuslastungsgrenze, CPULastImMittel, CPULastImMittel - MaximalZulässigeAuslastungsgrenze });
              }

              _dt_LetzterZeitpunkt = DateTime.UtcNow;

              CPULoadEventArgs e1 = new CPULoadEventArgs(mCPU, CPULastImMittel, dbl_FreeMemory);
              this.Changed(e1);
            }
            else
            {
              // CPU läuft auf Hochtouren
              Functions.RaiseEvent(evh_CPUBlockiert, new object[] { this.mCPU });
            }

          }
          catch (Exception)
          {
          }
          // Any failure while sampling or in a handler is swallowed above, so this reattach step
          // always runs.
          if (!mAbort)
          {
            t.Tick += _Timer_Tick;
          }
        }

        /// <summary>
        /// Sets the flag, stops and disposes the timer and releases both counters.
        /// </summary>
        public void Abort()
        {
          mAbort = true;
          if (mTimer != null)
          {
            mTimer.Stop();
            mTimer.Tick -= _Timer_Tick;
            mTimer.Dispose();
            mTimer = null;
          }
          if (PerfCounter != null)
          {
            PerfCounter.Dispose();
            PerfCounter = null;
          }
          if (MemoryPerformanceCounter != null)
          {
            MemoryPerformanceCounter.Dispose();
            MemoryPerformanceCounter = null;
          }
        }
        void Watch()
        {
          while (true)
          {
            if (mAbort)
            {
              mAbort = false;
              break;
            }
            if (this.Changed != null)
            {
              UInt16 mCPU = this.mCPU;
              Double dbl_CPUAuslastung = PerfCounter.NextValue();
              Double dbl_FreeMemory = MemoryPerformanceCounter.NextValue() / 1024f / 1024f;
              
              if (dbl_CPUAuslastung <= 99)
              {
                // Check if we have exceeded the CPU Usage
                if (dbl_CPUAuslastung >= MaximalZulässigeAuslastungsgrenze)
                {
                  if (_dbl_LetzteCPUAuslastung >= MaximalZulässigeAuslastungsgrenze)
                  {
                    Functions.RaiseEvent(evh_CPULastÜberschritten, new object[] { this.mCPU, MaximalZulässigeAuslastungsgrenze, dbl_CPUAuslastung, dbl_CPUAuslastung - MaximalZulässigeAuslastungsgrenze });
                  }
                }

                _dt_LetzterZeitpunkt = DateTime.UtcNow;
                _dbl_LetzteCPUAuslastung = dbl_CPUAuslastung;

                CPULoadEventArgs e1 = new CPULoadEventArgs(mCPU, dbl_CPUAuslastung, dbl_FreeMemory);
                this.Changed(e1);
              }
              else
              {
                // CPU läuft auf Hochtouren
                Functions.RaiseEvent(evh_CPUBlockiert, new object[] { this.mCPU });
              }
            }
            System.Threading.Thread.Sleep(mInterval);
          }
        }
      }



      // Sammlung der Einzelwachhunde
      Dictionary<string, Watcher> WatcherCollection = new Dictionary<string, Watcher>();

      // Definiert Event bei Änderung
      public event CPULoadChangedEventHandler CPULoadChanged;
      /// <summary>
      /// These re-raise the samplers' object-array payloads unchanged.
      /// </summary>
      public event EventHandler evh_CPULastÜberschritten;
      public event EventHandler evh_CPUBlockiert;


      /// <summary>
      /// Starts at 100, so no over-limit event fires until a lower value is set.
      /// </summary>
      private double priv_dbl_MaximalErlaubteCPULast = 100;

      // Definiert maximale Auslastung
      public double MaximalErlaubteCPULast
      {
        get
        {
          return priv_dbl_MaximalErlaubteCPULast;
        }
        set
        {
          // Range 0 to 100 inclusive. Setting the current value again does nothing; any new value
          // is pushed to every existing sampler, and later samplers receive it through their
          // constructor.
          if (value <= 100 && value >= 0)
          {
            if (priv_dbl_MaximalErlaubteCPULast != value)
            {
              priv_dbl_MaximalErlaubteCPULast = value;
              foreach (KeyValuePair<string, Watcher> item in WatcherCollection)
              {
                item.Value.MaximalZulässigeAuslastungsgrenze = priv_dbl_MaximalErlaubteCPULast;
              }
            }
          }
          else
          {
            throw new Exception(string.Format("The Maximum CPU Load can only be between 0 and 100 %!\nA value of {0} is not allowed!", value));
          }

        }
      }

      // Fügt Wachhund hinzu
      public void AddWatcher(string param_str_ProcessName, int param_i32_Interval)
      {
        // A name that is already a key is ignored, so calling this twice with the same exact name
        // adds one sampler only.
        if (!WatcherCollection.ContainsKey(param_str_ProcessName))
        {

          PerformanceCounterCategory cat = new PerformanceCounterCategory("Process");
          string[] instances = cat.GetInstanceNames();
          string strInstances = "";

          bool blnProcessFound = false;
          foreach (string s in instances)
          {
            if (s == param_str_ProcessName)
            {
              blnProcessFound = true;
              break;
            }
          }

          // If no instance matches exactly, the first instance whose name contains the running
          // assembly's name is used, and that resolved name becomes both the key and the counter
          // instance.
          if (!blnProcessFound)
          {
            foreach (string s in instances)
            {
              string strProcess = Assembly.GetExecutingAssembly().GetName().Name;
              strInstances = strInstances + string.Format("Instance: {0} Process {1}\r\n", s, strProcess);

              if (s.Contains(strProcess))
              {
                param_str_ProcessName = s;
                blnProcessFound = true;
                break;
              }
            }
          }

          // Only a message is shown here; the sampler is still created, stored and started.
          if (!blnProcessFound)
          {
            MessageBox.Show(string.Format("Prozess {0} nicht gefunden, vorhandene Prozesse: {1}", new object[] { param_str_ProcessName, strInstances }), "Prozess nicht gefunden", MessageBoxButtons.OK);
          }


          var w = new Watcher(param_str_ProcessName, param_i32_Interval, priv_dbl_MaximalErlaubteCPULast);
          w.Changed += OnCPULoadChanged;
          w.evh_CPULastÜberschritten += W_evh_CPULastÜberschritten;
          w.evh_CPUBlockiert += W_evh_CPUBlockiert;
          WatcherCollection.Add(param_str_ProcessName, w);

          w.Start();
        }
      }

      /// <summary>
      /// Treats the sender as the object array passed to Functions.RaiseEvent and forwards it as it
      /// is.
      /// </summary>
      void W_evh_CPUBlockiert(object sender, EventArgs e)
      {
        Functions.RaiseEvent(evh_CPUBlockiert, sender as object[]);
      }

      void W_evh_CPULastÜberschritten(object sender, EventArgs e)
      {
        Functions.RaiseEvent(evh_CPULastÜberschritten, sender as object[]);
      }

      // Entfernt Wachhund
      public void RemoveWatcher(string param_str_ProcessName)
      {
        if (WatcherCollection.ContainsKey(param_str_ProcessName))
        {
          WatcherCollection[param_str_ProcessName].Abort();
          WatcherCollection.Remove(param_str_ProcessName);
        }
      }
      /// <summary>
      /// Forwards only when someone has subscribed.
      /// </summary>
      private void OnCPULoadChanged(CPULoadEventArgs e)
      {
        if ((CPULoadChanged != null))
        {
          this.CPULoadChanged(e);
        }
      }

    }

    /// <summary>
    /// Created only once the main form reports that its setup is finished; it is null before that.
    /// </summary>
    private CPULoadWatcher CPULastÜberwachung;

    /// <summary>
    /// Grows by one element for each module name taken from the queue.
    /// </summary>
    private String[] Assemblies = new string[0];
    private System.Windows.Forms.Timer Timer1 = new System.Windows.Forms.Timer();
    private System.Windows.Forms.Timer Timer2 = new System.Windows.Forms.Timer();

    private string str_IconPath;

    /// <summary>
    /// Sets IconPath to the Icons folder below the current directory; the setter adds the trailing
    /// backslash. It returns the empty string only when an exception was logged.
    /// </summary>
    private string GetIconPath()
    {
      try
      {
        IconPath = SystemInfo.CurrentDirectory + @"\Icons";
        return IconPath;
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }
      return("");
    }
    public string IconPath
    {
      get
      {
        return str_IconPath;
      }
      set
      {
        try
        {
          // Remove leaves just the last character. An empty value makes Remove throw and a null
          // value fails on Length; both are logged and the stored path is left as it was.
          if (value.Remove(0, (value.Length - 1)) != @"\")
            value += @"\";
          str_IconPath = value;
        }
        catch (Exception oex)
        {
          StackTrace st = new StackTrace(true);
          EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
        }
      }
    }
    /// <summary>
    /// Any failure here is logged and the rest of the constructor is skipped, including starting
    /// both timers.
    /// </summary>
    public SplashScreen()
    {
      try
      {
        GetIconPath();

        InitializeComponent();

        ls_ProgrammName.Text = Assembly.GetExecutingAssembly().GetName().Name;
        FileVersionInfo CL_FileVersionInfo = SystemInfo.GetFileInfoFromMainProgramm();


        // Major version without padding, minor version padded to two digits. Example: 3 and 5 give
        // "3.05".
        string str_Version = CL_FileVersionInfo.FileMajorPart.ToString("0") + ".";

        str_Version = str_Version + CL_FileVersionInfo.FileMinorPart.ToString("00");

        if (CL_FileVersionInfo.FilePrivatePart > 0)
        {
          ls_BetaRelease.ForeColor = System.Drawing.Color.Red;
          ls_BetaRelease.Text = "Beta Version ";
          ls_BetaRelease.Text += str_Version;
          ls_BetaVersionInformation.Text = CL_FileVersionInfo.FileBuildPart.ToString() + " Build " + CL_FileVersionInfo.FilePrivatePart.ToString("00000");
          ls_BetaVersionInformation.Visible = true;
          ls_BetaRelease.Visible = true;
        }
        else
        {
          ls_BetaRelease.ForeColor = System.Drawing.Color.White;
          ls_BetaRelease.Text = str_Version;
          ls_BetaRelease.Visible = true;
        }

        // File names are appended directly because the IconPath setter guarantees a trailing
        // backslash. A missing file throws into the catch below.
        pictureBox1.Image = Image.FromFile((IconPath + "Animation.gif").Replace('\\', Path.DirectorySeparatorChar));
        // Any other assembly name leaves the logo box empty.
        if (Assembly.GetExecutingAssembly().GetName().Name == "EBS 20M")
          pictureBox101.Image = Image.FromFile(IconPath + "EBS20MLogo_W.png");
        else if (Assembly.GetExecutingAssembly().GetName().Name == "EBS 60M")
          pictureBox101.Image = Image.FromFile(IconPath + "EBS60MLogo_W.png");
        else if (Assembly.GetExecutingAssembly().GetName().Name == "BUS-S20M")
          pictureBox101.Image = Image.FromFile(IconPath + "BUS-S20M.png");
        // Lets the form paint before the timers start and the main form is built.
        Application.DoEvents();

        Timer2.Interval = 25;
        Timer2.Tick += new EventHandler(AssemblyLoadTimer_Tick);
        Timer2.Start();

        Timer1.Interval = 750;
        Timer1.Tick += Timer1_Tick;
        Timer1.Start();

        InitializeComponents();
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }

    }

    /// <summary>
    /// Detaches itself while draining, because DoEvents inside the loop could start the same
    /// handler again; finally reattaches it even after an error.
    /// </summary>
    private void AssemblyLoadTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        Timer2.Tick -= new EventHandler(AssemblyLoadTimer_Tick);
        while (AssemblyLoaded.Count > 0)
        {
          Array.Resize(ref Assemblies, Assemblies.Length + 1);
          Assemblies[Assemblies.Length - 1] = AssemblyLoaded.Dequeue().ToString();
          label1.Text = Assemblies[Assemblies.Length - 1];
          label1.Refresh();
          // Wraps the bar to 0 before adding, so it never goes past 100. Example: 95 becomes 100,
          // and the next step goes 100 → 0 → 5.
          if (progressBar1.Value > 95)
          {
            progressBar1.Value = 0;
          }
          progressBar1.Value = progressBar1.Value + 5;
          progressBar1.Refresh();
          Application.DoEvents();
        }
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }
      finally
      {
        Timer2.Tick += new EventHandler(AssemblyLoadTimer_Tick);
      }

    }

    /// <summary>
    /// Convert.ToInt16 rounds to the nearest integer and sends halves to the even value. Example:
    /// 42.5 becomes 42 and 43.5 becomes 44.
    /// </summary>
    private void CPULastÜberwachung_CPULoadChanged(CPULoadWatcher.CPULoadEventArgs e)
    {
      priv_Form.CPULastInProzent = Convert.ToInt16(e.CPULoad);
    }

    void CPULastÜberwachung_evh_CPULastÜberschritten(object sender, EventArgs e)
    {
    }

    void CPULastÜberwachung_evh_CPUBlockiert(object sender, EventArgs e)
    {
    }

    private void InitializeComponents()
    {
    }
    /// <summary>
    /// Guards against creating the main form twice; set before the form is built.
    /// </summary>
    bool priv_ShowedForm = false;
    Form1 priv_Form;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Detaches itself on the first tick so it runs once; the timer keeps running with no handler.
    /// The main form is only built here, and it is made visible later, when its setup-finished
    /// event arrives.
    /// </summary>
    private void Timer1_Tick(object sender, EventArgs e)
    {
      try
      {

        Timer1.Tick -= Timer1_Tick;
        Timer1.Stop();

        if (!priv_ShowedForm)
        {
          priv_ShowedForm = true;

          priv_Form = new Form1();
          priv_Form.evh_InitializingFinished += Form_evh_InitializingFinished;

          EventLogging.WriteEventLog("Form is in Background", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
        }
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }
    }


    /// <summary>
    /// The sender is an object array whose first element is the main form. The main form is shown
    /// before the splash is hidden, so one of them is always on screen.
    /// </summary>
    private void Form_evh_InitializingFinished(object sender, EventArgs e)
    {
      Form1 f1 = (sender as object[])[0] as Form1;

      f1.VisibleChanged += Form_VisibleChanged;
      f1.FormClosed += Form_FormClosed;


      f1.TopMost = false;
      f1.Visible = true;
      this.Visible = false;

      CPULastÜberwachung = new CPULoadWatcher();
      // Set before the handlers are attached; the 40 % limit is passed to every sampler added
      // later.
      CPULastÜberwachung.MaximalErlaubteCPULast = 40;
      CPULastÜberwachung.evh_CPUBlockiert += CPULastÜberwachung_evh_CPUBlockiert;
      CPULastÜberwachung.evh_CPULastÜberschritten += CPULastÜberwachung_evh_CPULastÜberschritten;
      CPULastÜberwachung.CPULoadChanged += CPULastÜberwachung_CPULoadChanged;
      // The program's own instance: Mono names it "pid/process", Windows after the process alone.
      Process Programm = Process.GetCurrentProcess();
      CPULastÜberwachung.AddWatcher(Array.Find(new PerformanceCounterCategory("Process").GetInstanceNames(), s => s.StartsWith(Programm.Id + "/")) ?? Programm.ProcessName, 1000);

      FileVersionInfo CL_FileVersionInfo = SystemInfo.GetFileInfoFromMainProgramm();
    }

    /// <summary>
    /// Detaches its handlers before closing the main form, so the close does not call this handler
    /// again, and then closes and disposes the splash.
    /// </summary>
    private void Form_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        (sender as Form1).VisibleChanged -= Form_VisibleChanged;
        (sender as Form1).FormClosed -= Form_FormClosed;

        (sender as Form1).Close();
        this.Close();

        EventLogging.WriteEventLog("Form Closed", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
        this.Dispose(false);
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }

    }

    /// <summary>
    /// Only logs the change; the cast throws if the sender is not the main form, and that is logged
    /// as well.
    /// </summary>
    private void Form_VisibleChanged(object sender, EventArgs e)
    {
      try
      {
        Form1 f1 = (Form1)sender;

        EventLogging.WriteEventLog("Form visibility changed", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
      }
      catch (Exception oex)
      {
        StackTrace st = new StackTrace(true);
        EventLogging.WriteEventLog(String.Concat("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString(), " failed...\n"), System.Reflection.Assembly.GetExecutingAssembly(), oex, EventLogEntryType.Error);
      }
    }

    /// <summary>
    /// Releases designer components only on an explicit dispose; the base class handles the form
    /// itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.pictureBox101 = new System.Windows.Forms.PictureBox();
      this.label1 = new System.Windows.Forms.Label();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.ls_ProgrammName = new System.Windows.Forms.Label();
      this.ls_loading_assemblies = new System.Windows.Forms.Label();
      this.ls_BetaRelease = new System.Windows.Forms.Label();
      this.ls_BetaVersionInformation = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox101)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pictureBox1.Location = new System.Drawing.Point(0, 160);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(551, 40);
      this.pictureBox1.TabIndex = 0;
      this.pictureBox1.TabStop = false;
      // 
      // pictureBox101
      // 
      this.pictureBox101.BackColor = System.Drawing.Color.Black;
      this.pictureBox101.Location = new System.Drawing.Point(3, 7);
      this.pictureBox101.Name = "pictureBox101";
      this.pictureBox101.Size = new System.Drawing.Size(145, 144);
      this.pictureBox101.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBox101.TabIndex = 3;
      this.pictureBox101.TabStop = false;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(151, 112);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(50, 18);
      this.label1.TabIndex = 10;
      this.label1.Text = "label1";
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(151, 133);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(398, 18);
      this.progressBar1.TabIndex = 11;
      // 
      // ls_ProgrammName
      // 
      this.ls_ProgrammName.AutoSize = true;
      this.ls_ProgrammName.BackColor = System.Drawing.Color.Transparent;
      this.ls_ProgrammName.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.ls_ProgrammName.ForeColor = System.Drawing.Color.White;
      this.ls_ProgrammName.Location = new System.Drawing.Point(147, 7);
      this.ls_ProgrammName.Name = "ls_ProgrammName";
      this.ls_ProgrammName.Size = new System.Drawing.Size(150, 36);
      this.ls_ProgrammName.TabIndex = 12;
      this.ls_ProgrammName.Text = "EBS 20M";
      // 
      // ls_loading_assemblies
      // 
      this.ls_loading_assemblies.AutoSize = true;
      this.ls_loading_assemblies.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.ls_loading_assemblies.ForeColor = System.Drawing.Color.White;
      this.ls_loading_assemblies.Location = new System.Drawing.Point(151, 94);
      this.ls_loading_assemblies.Name = "ls_loading_assemblies";
      this.ls_loading_assemblies.Size = new System.Drawing.Size(163, 18);
      this.ls_loading_assemblies.TabIndex = 13;
      this.ls_loading_assemblies.Text = "Loading Assemblies...";
      // 
      // ls_BetaRelease
      // 
      this.ls_BetaRelease.AutoSize = true;
      this.ls_BetaRelease.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.ls_BetaRelease.ForeColor = System.Drawing.Color.Red;
      this.ls_BetaRelease.Location = new System.Drawing.Point(148, 43);
      this.ls_BetaRelease.Name = "ls_BetaRelease";
      this.ls_BetaRelease.Size = new System.Drawing.Size(148, 27);
      this.ls_BetaRelease.TabIndex = 14;
      this.ls_BetaRelease.Text = "Beta Version";
      this.ls_BetaRelease.Visible = false;
      // 
      // ls_BetaVersionInformation
      // 
      this.ls_BetaVersionInformation.AutoSize = true;
      this.ls_BetaVersionInformation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.ls_BetaVersionInformation.ForeColor = System.Drawing.Color.White;
      this.ls_BetaVersionInformation.Location = new System.Drawing.Point(151, 70);
      this.ls_BetaVersionInformation.Name = "ls_BetaVersionInformation";
      this.ls_BetaVersionInformation.Size = new System.Drawing.Size(171, 18);
      this.ls_BetaVersionInformation.TabIndex = 15;
      this.ls_BetaVersionInformation.Text = "BetaVersionInformation";
      this.ls_BetaVersionInformation.Visible = false;
      // 
      // SplashScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Black;
      this.ClientSize = new System.Drawing.Size(551, 200);
      this.ControlBox = false;
      this.Controls.Add(this.ls_BetaVersionInformation);
      this.Controls.Add(this.ls_loading_assemblies);
      this.Controls.Add(this.ls_ProgrammName);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pictureBox101);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.ls_BetaRelease);
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SplashScreen";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "EBS 20 M Loader";
      this.TopMost = false;
      this.TopLevel = true;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox101)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    private System.Windows.Forms.PictureBox pictureBox1;
    /// <summary>
    /// Holds the product logo chosen in the constructor, while pictureBox1 along the bottom edge
    /// shows the animation.
    /// </summary>
    private System.Windows.Forms.PictureBox pictureBox101;
    /// <summary>
    /// Shows the most recently dequeued module name under the "Loading Assemblies..." caption.
    /// </summary>
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ProgressBar progressBar1;

    private System.Windows.Forms.Label ls_ProgrammName;
    private System.Windows.Forms.Label ls_loading_assemblies;
    /// <summary>
    /// Shows the plain version in white, or "Beta Version" in red for beta builds; it stays hidden
    /// until the constructor sets its text.
    /// </summary>
    private System.Windows.Forms.Label ls_BetaRelease;
    private System.Windows.Forms.Label ls_BetaVersionInformation;

    #endregion
  }
}
