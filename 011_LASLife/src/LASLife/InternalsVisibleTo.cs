using System.Runtime.CompilerServices;

// The tests of the application build its internal commands as the program does.
[assembly: InternalsVisibleTo("LASLife.Tests")]
