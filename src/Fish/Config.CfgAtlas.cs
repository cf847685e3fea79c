/*
 * Parses the atlas_ext text asset into a map from a base atlas name to its split sub-atlases and
 * the sprite names each one holds. CheckExtension then uses that map to send a sprite request to
 * the sub-atlas that contains it.
 */
using System;
using System.Collections.Generic;

namespace Fish
{
	public partial class Config
	{
		public class CfgAtlas
		{
			public static Dictionary<string, Dictionary<string, HashSet<string>>> _atlases = new Dictionary<string, Dictionary<string, HashSet<string>>>();

			public static void LoadData()
			{
				// 大图集拆分映射
				if (_atlases == null)
					_atlases = new Dictionary<string, Dictionary<string, HashSet<string>>>();
				var lines = Asset.LoadTextEx("Assets/GameRes/Config/atlas_ext")
				                 .Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
				
				string currentFullAtlasName = null;
				string atlasName = null;
				foreach (var line in lines)
				{
					// A line containing '@' starts a section: "Common@2" registers sub-atlas
					// "Common@2" under base "Common", and the non-blank lines after it are its
					// sprite names until the next header.
					if (line.Contains("@"))
					{
						currentFullAtlasName = line;
						atlasName = currentFullAtlasName.Split('@')[0];
						if (!_atlases.ContainsKey(atlasName))
							_atlases[atlasName] = new Dictionary<string, HashSet<string>>();
						if (!_atlases[atlasName].ContainsKey(currentFullAtlasName))
							_atlases[atlasName][currentFullAtlasName] = new HashSet<string>();
					}
					else if (!string.IsNullOrWhiteSpace(line))
					{
						// Sprite lines that come before any header are ignored.
						if(currentFullAtlasName != null)
							_atlases[atlasName][currentFullAtlasName].Add(line);
					}
				}
			}

			/// <summary>
			/// Returns the first sub-atlas name whose set contains the sprite, such as "Common@2",
			/// or the given atlas unchanged when that atlas is not split or no subset lists the
			/// sprite.
			/// </summary>
			public static string CheckExtension(string atlas, string sprite)
			{
				if (!_atlases.ContainsKey(atlas))
					return atlas;
				foreach (var pair in _atlases[atlas])
				{
					if (pair.Value.Contains(sprite))
						return pair.Key;
				}

				return atlas;
			}
		}
	}
}
