// Evrefen.Common has its own Application class; in this program "Application" is the WinForms one.
global using Application = System.Windows.Forms.Application;
