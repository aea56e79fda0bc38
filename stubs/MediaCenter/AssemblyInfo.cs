// Stand-in of the Windows Media Center host for running tubeCore here: the host's own program
// (MediaCenterShell) drives the internal host-side members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("MediaCenterShell")]
