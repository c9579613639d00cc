// Stand-in for the sign-in SDK's main class and its result types. Register keeps an id and password
// (in memory and in a file under Application.persistentDataPath); Login accepts a registered pair and
// refuses others. Answers come on a later frame through OnLogin / OnRegister / OnLogOut.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace MelveLor
{
	public static class Device
	{
		public const int AndroidPhone = 0;
	}

	public enum Error
	{
		None,
		InvalidLogin,
		UserExists
	}

	public class UserProfile
	{
		public string UserName { get; set; }
	}

	public class BaseResult : IResult
	{
		public bool Succeeded { get; set; }
		public String Message { get; set; }
		public Error ErrorCode { get; set; }
	}

	public class LoginResult : BaseResult
	{
		public UserProfile Profile { get; set; }
	}

	public class RegisterResult : BaseResult
	{
		public UserProfile Profile { get; set; }
	}

	public static class Converter
	{
		// the enum member whose [Description] is the given text, or null
		public static T? EnumFromDescription<T>(string description) where T : struct
		{
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)) {
				DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
				if (d != null && d.Description == description) return (T)f.GetValue(null);
			}
			return null;
		}
	}

	public class MelveLor
	{
		static MelveLor _instance;
		public static MelveLor Instance { get { return _instance ?? (_instance = new MelveLor()); } }

		public int TYPE_DEVICE;
		public bool UseLiveServer;
		public Session UserSession = new Session();
		public string App_ID, App_Name, VersionIOS, VersionAndroid;
		public string Game_ID { get { return UserSession.GameId; } }
		public string AppId_iOS { get { return UserSession.iOS_AppID; } }
		public string AppId_Android { get { return UserSession.android_AppID; } }

		public event Action<IResult> OnLogin;
		public event Action<IResult> OnLogOut;
		public event Action<IResult> OnRegister;

		Dictionary<string, string> _accounts;
		string _file;

		Dictionary<string, string> Accounts()
		{
			string file = Path.Combine(Application.persistentDataPath, "MelveLor_accounts.txt");
			if (_accounts == null || _file != file) {
				_file = file;
				_accounts = new Dictionary<string, string>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int t = line.IndexOf('\t');
						if (t > 0) _accounts[line.Substring(0, t)] = line.Substring(t + 1);
					}
				}
			}
			return _accounts;
		}

		public void Login(string id, string pw)
		{
			SdkPump.Call("MelveLor.Login", id);
			string known;
			LoginResult r = new LoginResult();
			if (id != null && Accounts().TryGetValue(id, out known) && known == pw) {
				r.Succeeded = true;
				r.Profile = new UserProfile { UserName = id };
			} else {
				r.ErrorCode = Error.InvalidLogin;
				r.Message = "Username or Password is incorrect";
			}
			SdkPump.Later(() => {
				if (r.Succeeded) {
					UserSession.CurrentUser = r.Profile;
					UserSession.SessionId = Guid.NewGuid().ToString("N");
				}
				if (OnLogin != null) OnLogin(r);
			});
		}

		public void LogOut()
		{
			SdkPump.Call("MelveLor.LogOut");
			UserSession.SessionId = null;
			UserSession.CurrentUser = null;
			BaseResult r = new BaseResult { Succeeded = true };
			SdkPump.Later(() => { if (OnLogOut != null) OnLogOut(r); });
		}

		public void Register(string id, string pw, string extra1, string extra2, string extra3, string extra4, Gender gender, string extra5)
		{
			SdkPump.Call("MelveLor.Register", id);
			Dictionary<string, string> accounts = Accounts();
			RegisterResult r = new RegisterResult();
			if (string.IsNullOrEmpty(id) || accounts.ContainsKey(id)) {
				r.ErrorCode = Error.UserExists;
				r.Message = "Username already exists";
			} else {
				accounts[id] = pw;
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
				File.AppendAllText(_file, id + "\t" + pw + "\n");
				r.Succeeded = true;
				r.Profile = new UserProfile { UserName = id };
			}
			SdkPump.Later(() => { if (OnRegister != null) OnRegister(r); });
		}
	}
}
