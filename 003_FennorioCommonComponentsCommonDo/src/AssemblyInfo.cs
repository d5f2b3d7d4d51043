using System;
using System.Resources;
using System.Runtime.CompilerServices;

[assembly: CLSCompliant(true)]
