// Stand-in for the JSONObject plug-in (a small JSON tree for Unity). Not the plug-in's code; only
// what src/ calls, written from its callers.
public partial class JSONObject
{
}
