/*
 * Holds five independent Boolean flags on top of the shared SecurityDatas base, each exposed as an
 * internal property that reads and writes its own backing field with no checks or side effects.
 */
using Domain = Evrefen.Visio;
using CommonData = Evrefen.OffCommon.Data;

namespace Evrefen.Visio.Data {
  internal class VisioSecurity : CommonData.SecurityDatas  {
    /// <summary>
    /// The constructor assigns nothing, so every flag reads false until its setter runs.
    /// </summary>
    private bool _novba;
    private bool _createvbaprojects;
    private bool _loadvbaprojectsfromtext;
    private bool _enablecomaddins;
    private bool _eventsenabled;

    #region VisioSecurityPart0

    /// <summary>
    /// Adds no setup of its own; only the base class's parameterless constructor runs.
    /// </summary>
    internal VisioSecurity() {
    }

    internal bool NoVBA {
      get { 
        return _novba;
      }
      set { 
        _novba = value;
      }
    }
    
    internal bool CreateVBAProjects {
      get { 
        return _createvbaprojects;
      }
      set { 
        _createvbaprojects = value;
      }
    }
    
    internal bool LoadVBAProjectsFromText {
      get { 
        return _loadvbaprojectsfromtext;
      }
      set { 
        _loadvbaprojectsfromtext = value;
      }
    }
    
    internal bool EnableCOMAddIns {
      get { 
        return _enablecomaddins;
      }
      set { 
        _enablecomaddins = value;
      }
    }
    
    /// <summary>
    /// Like the other flags, the setter only stores the value, and nothing in this class reacts to
    /// a change.
    /// </summary>
    internal bool EventsEnabled {
      get { 
        return _eventsenabled;
      }
      set { 
        _eventsenabled = value;
      }
    }


    #endregion VisioSecurityPart0



  }
}
