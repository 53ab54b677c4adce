using System.Runtime.CompilerServices;

// CatDescription is shared with the Visio and Outlook plug-ins and the Office cleaning page and the registry scan's summary page, which use it in their controls.
[assembly: InternalsVisibleTo("Evrefen.Visio")]
[assembly: InternalsVisibleTo("Evrefen.Outlook")]
[assembly: InternalsVisibleTo("Evrefen.Office")]
[assembly: InternalsVisibleTo("Evrefen.RegistryScan")]
