using System.IO;

/// <summary>
/// The remote settings: lines of key=value read from a file; a missing file, or an index that is
/// not a number, leaves them unfetched.
/// </summary>
public class SettingsFetcher
{
	public bool		hasFetched;
	public int		watchMaxDieIndex;
	public string	watchMaxDieURL;
	public string	musicStoreURL;

	public void Fetch(string pUrl)
	{
		if(!File.Exists(pUrl))
			return;
		foreach(string line in File.ReadAllLines(pUrl))
		{
			int split = line.IndexOf('=');
			if(split < 0)
				continue;
			string value = line.Substring(split + 1).Trim();
			switch(line.Substring(0, split).Trim())
			{
				case "watchMaxDieIndex":	if(!int.TryParse(value, out watchMaxDieIndex)) return; break;
				case "watchMaxDieURL":		watchMaxDieURL = value; break;
				case "musicStoreURL":		musicStoreURL = value; break;
			}
		}
		hasFetched = true;
	}
}
