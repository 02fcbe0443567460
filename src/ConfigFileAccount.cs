/*
 * Keeps an account whose keys come from a profile section in an external config file. The account
 * stores only the file path and profile name, and saves them as Base64-encoded XML.
 * UpdateAccessKeys reads the file, picks a section through TryGetProfileSection, and copies the
 * access key, secret, session token and optional endpoint into the base fields. Each load records
 * the file's write time in lastModified, and KeysAboutToExpire compares the file against it.
 */
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using System;

public class ConfigFileAccount : AccountBase
{
	private string configFilePathValue;

	/// <summary>
	/// This is a public field, so assigning it directly skips the lastModified stamp that the
	/// ConfigProfileName setter applies.
	/// </summary>
	public string ConfigProfileNameValue;

	private string apiEndpoint;

	private static readonly string RootElementName;

	private static readonly string ConfigFilePathElementName;

	private static readonly string ConfigProfileNameElementName;

	private DateTime lastModified = DateTime.MinValue;

	public override s3browser_win32.AccountType AccountType
	{
		get
		{
			return s3browser_win32.AccountType.ConfigFile;
		}
	}

	public string ConfigFilePath
	{
		get
		{
			if (!string.IsNullOrEmpty(this.configFilePathValue))
			{
				return this.configFilePathValue;
			}
			// With no explicit path, the environment variable is read on every access, so the
			// result can change between calls or be null.
			return Environment.GetEnvironmentVariable(StringTable.Get(34692));
		}
		set
		{
			this.configFilePathValue = value;
			// Stamping the current time makes lastModified differ from the file's write time in
			// practice, so KeysAboutToExpire reports a change and the keys are reread.
			this.lastModified = DateTime.Now;
		}
	}

	public string ConfigProfileName
	{
		get
		{
			if (!string.IsNullOrEmpty(this.ConfigProfileNameValue))
			{
				return this.ConfigProfileNameValue;
			}
			// An empty environment value counts as unset and falls through to the fixed default
			// name.
			string fromEnvironment = Environment.GetEnvironmentVariable(StringTable.Get(34708));
			if (!string.IsNullOrEmpty(fromEnvironment))
			{
				return fromEnvironment;
			}
			return StringTable.Get(33896);
		}
		set
		{
			this.ConfigProfileNameValue = value;
			this.lastModified = DateTime.Now;
		}
	}

	protected override bool KeysAboutToExpire
	{
		get
		{
			// The stored ConfigFilePath is a file path, so any change to that file's time since
			// the last load triggers a reload.
			return FileInfoReader.GetLastWriteTime(this.ConfigFilePath) != this.lastModified;
		}
	}

	public override string GetApiEndpoint(string _region_code)
	{
		// apiEndpoint is replaced on every load and is null when the section has no endpoint
		// entry.
		return this.apiEndpoint ?? base.GetApiEndpoint(_region_code);
	}

	protected override void UpdateAccessKeys()
	{
		ConfigProfile profile = new ConfigProfile(this.ConfigFilePath);
		// The write time is recorded before the section lookup, so a file with no usable section
		// is not reread until it changes again.
		this.lastModified = FileInfoReader.GetLastWriteTime(this.ConfigFilePath);
		string section;
		if (!this.TryGetProfileSection(profile, out section))
		{
			Log.Warning(StringTable.Get(33888) + this.ConfigFilePath);
			return;
		}
		this.m_AccessId = profile.GetValue(section, StringTable.Get(33834));
		// A missing key is only logged, and the empty value is stored.
		if (string.IsNullOrEmpty(this.m_AccessId))
		{
			Log.Warning(StringTable.Get(33844) + this.ConfigFilePath);
		}
		this.m_SecretKey = profile.GetValue(section, StringTable.Get(34043));
		if (string.IsNullOrEmpty(this.m_SecretKey))
		{
			Log.Warning(StringTable.Get(33985) + this.ConfigFilePath);
		}
		this.m_SessionToken = profile.GetValue(section, StringTable.Get(33920));
		if (string.IsNullOrEmpty(this.m_SessionToken))
		{
			this.m_SessionToken = profile.GetValue(section, StringTable.Get(33938));
		}
		this.apiEndpoint = profile.GetValue(section, StringTable.Get(34175));
	}

	/// <summary>
	/// ConfigProfileName holds the profile name. The prefixed form is tried first, then the bare name, then
	/// the first section in the file.
	/// </summary>
	private bool TryGetProfileSection(ConfigProfile profile, out string section)
	{
		section = null;
		string[] sections = profile.SectionNames;
		// Returns false with section null when the file has no sections. Otherwise some section is
		// always picked.
		if (!sections.Any())
		{
			return false;
		}
		section = StringTable.Get(34163) + this.ConfigProfileName;
		if (!sections.Contains(section))
		{
			section = this.ConfigProfileName;
		}
		if (!sections.Contains(section))
		{
			Log.Warning(StringTable.Get(34122) + this.ConfigProfileName + StringTable.Get(34084) + this.ConfigFilePath);
			section = sections[0];
			Log.Info(StringTable.Get(34097) + section + StringTable.Get(34066));
		}
		return !string.IsNullOrEmpty(section);
	}

	protected override string SerializeAccountData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendFormat(StringTable.Get(34298), RootElementName);
		// The resolved getters are written. A path or profile that came from an environment
		// variable or the default is therefore saved as an explicit value.
		stringBuilder.AppendFormat(StringTable.Get(34284), ConfigFilePathElementName, SecurityElement.Escape(this.ConfigFilePath));
		stringBuilder.AppendFormat(StringTable.Get(34284), ConfigProfileNameElementName, SecurityElement.Escape(this.ConfigProfileName));
		stringBuilder.AppendFormat(StringTable.Get(34301), RootElementName);
		return Convert.ToBase64String(new UTF8Encoding().GetBytes(stringBuilder.ToString()));
	}

	protected override void DeserializeAccountData(string _raw_data)
	{
		if (string.IsNullOrEmpty(_raw_data))
		{
			return;
		}
		XmlElement element = XmlDocuments.LoadXmlDocument(new UTF8Encoding().GetString(Convert.FromBase64String(_raw_data))).DocumentElement;
		if (element[ConfigFilePathElementName] != null)
		{
			// The setters stamp lastModified, which forces a reread. Absent elements leave current
			// values unchanged.
			this.ConfigFilePath = element[ConfigFilePathElementName].InnerText;
		}
		if (element[ConfigProfileNameElementName] != null)
		{
			this.ConfigProfileName = element[ConfigProfileNameElementName].InnerText;
		}
	}

	public override string TypeSpecificDetailsToHumanReadableString(bool _include_secret_keys)
	{
		// No keys are shown, whatever _include_secret_keys says.
		return StringTable.Get(34288) + this.ConfigFilePath + StringTable.Get(34247) + this.ConfigProfileName;
	}

	static ConfigFileAccount()
	{
		// Serialization and deserialization share these names, so the two must agree on them.
		RootElementName = StringTable.Get(34267);
		ConfigFilePathElementName = StringTable.Get(34261);
		ConfigProfileNameElementName = StringTable.Get(34263);
	}
}
