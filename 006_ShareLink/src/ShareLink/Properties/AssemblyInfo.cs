using System.Runtime.CompilerServices;

// The tests point the service addresses in Settings at their own loopback listener.
[assembly: InternalsVisibleTo("ShareLink.Tests")]
