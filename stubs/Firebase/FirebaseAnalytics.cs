// Stand-in for the Firebase Analytics SDK (Firebase.Analytics): prints each call and keeps it in Logged.
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
	public class Parameter
	{
		readonly string text;

		public Parameter(string name, string value) => text = name + "=" + value;

		public Parameter(string name, long value) => text = name + "=" + value;

		public override string ToString() => text;
	}

	public static class FirebaseAnalytics
	{
		public const string EventEcommercePurchase = "ecommerce_purchase";
		public const string EventPostScore = "post_score";
		public const string EventSelectContent = "select_content";
		public const string EventShare = "share";
		public const string ParameterCharacter = "character";
		public const string ParameterContentType = "content_type";
		public const string ParameterItemId = "item_id";
		public const string ParameterScore = "score";
		public const string ParameterValue = "value";

		public static readonly List<string> Logged = new List<string>();

		static void Log(string line)
		{
			System.Console.WriteLine("[analytics] " + line);
			Logged.Add(line);
		}

		public static void SetCurrentScreen(string screenName, string screenClass) => Log("screen " + screenName + " (" + screenClass + ")");

		public static void LogEvent(string name, params Parameter[] parameters) => Log(name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
	}
}
