using Evrefen.RegistryCleanUP.Attributs;

// Maker's addresses the program opens (homepage, order page, support, info mail); the same as
// AppSettings' defaults.
[assembly: AssemblyWWW("https://www.vendor.example")]
[assembly: AssemblyWWWOrder("https://www.vendor.example/bestellung#p=22&a=1")]
[assembly: AssemblyWWWSupport("https://www.vendor.example/support")]
[assembly: AssemblyInfoEMail("info@vendor.example")]
