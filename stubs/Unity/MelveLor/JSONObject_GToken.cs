// Stand-in for the sign-in SDK's own copy of the JSONObject library (namespace SimpleJSON): the same
// real parser as JSONObject.
namespace SimpleJSON
{
	public class JSONObject_GToken : JSONObject
	{
		public JSONObject_GToken(string json) : base(json)
		{
		}
	}
}
