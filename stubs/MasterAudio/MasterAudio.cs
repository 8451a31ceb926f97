// Stand-in for the MasterAudio plug-in (namespace DarkTonic.MasterAudio). Not the plug-in's code.
// src/ only names the namespace; nothing in it is called.
namespace DarkTonic.MasterAudio
{
    public partial class MasterAudio
    {
    }
}
