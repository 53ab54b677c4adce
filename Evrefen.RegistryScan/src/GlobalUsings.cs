// Evrefen.Common has its own Application and Trace classes; in this library "Application" is the
// WinForms one and "Trace" the system one.
global using Application = System.Windows.Forms.Application;
global using Trace = System.Diagnostics.Trace;
