using System.Runtime.CompilerServices;

// The tests drive the service's start, timer and engine manager directly.
[assembly: InternalsVisibleTo("Tests")]
