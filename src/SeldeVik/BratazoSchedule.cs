/*
 * Holds the data model for schedules, content packages and asset trees, and resolves asset
 * locations for them. AssetCache turns relative paths into full URLs using a static default
 * location or a package's location. It builds Asset objects, adding a cache name when the package
 * lists the file with an md5, and it fetches raw text through the engine's server. AssetNode forms
 * a named tree and finds nodes by slash-separated patterns, where "*" matches any single node and
 * "**" a node with its whole subtree; matches come back keyed by full path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System;

namespace SeldeVik {
	public class Schedule : BratazoObject {
		public string scheduleServer;
		public int updateFrequency;
		public string reportServer;
		public string file;
		public int reportFrequency;
		public int maxDisplayFrequency;
		public string contentServer;
		public Dictionary<string, List<Package>> content;
	}
	public class PackageFile : BratazoObject {
		public string name;
		public string mimeType;
		public string md5;
	}
	public class Package : BratazoObject {
		public string packageId;
		public string packageType;
		public string contentLabel;
		public string platform;
		public string language;
		public string startSecs;
		public string endSecs;
		public DateTime startTime;
		public DateTime endTime;
		public List<PackageFile> packageFiles = new List<PackageFile>();
		public string location;
		private Dictionary<string,PackageFile> fileDict = new Dictionary<string, PackageFile>();

		/// <summary>
		/// Returns the first listed file whose name matches exactly, or null when none does.
		/// </summary>
		public PackageFile getFileInfo(string name) {
			return packageFiles.Find(f => f.name == name);
		}
	}
	// Actual requests for content and UI resources
	// We're raw asset aggregator here, getting resources from HTTP and 
	// loading them into memory
	public class AssetCache {
		/// <summary>
		/// Shared by all AssetCache callers; setDefaultLocation must run before relative URLs are
		/// resolved, since they are prefixed with this value and a slash.
		/// </summary>
		private static string defaultLocation = string.Empty;
		public static void setDefaultLocation(string dl) {
			defaultLocation = dl;
		}
		public AssetCache() {
		}
		public void getAsset(Package package, string path, Func<Asset, object> cb) {
		}
		public static void getAssetFromHttp (string scheme, string host, string absPath, string url, Func<KarmaDataResult<object>, object> cb) {
			// The callback gets the response's text, or on failure an error with no data.
			BratazoEngine.instance.server.GetRaw(url, (arg) => {
				Logger.debug("getAssetFromHttp: Got response " + url + arg.url);
				if (arg.text != null && cb != null) {
					KarmaDataResult<object> result = new KarmaDataResult<object>("success", null, arg.text);
					cb(result);
				} else if (cb != null) {
					cb(new KarmaDataResult<object>("error", "no response from " + url, null));
				}
				return null;
			});
		}
		public static void getAssetFromPackage(string packageId, string path, Func<KarmaDataResult<object>, object> cb) {
		}
		public static void getAssetFromPackage(Package p, string path, Func<KarmaDataResult<object>, object> cb) {
			string url = p.location + "/" + path;
			getAssetFromHttp(null, null, null, url, cb);
		}
		public static void getAsset1(string url, Func<KarmaDataResult<object>, object> cb) {
			// handle assets package urls
			string content = null;
			Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);
			if (!uri.IsAbsoluteUri) {
				url = defaultLocation + "/" + url;
			}
			uri = new Uri(url);
			Logger.debug("Scheme " + uri.Scheme);
			Logger.debug("Authority " + uri.Authority);
			Logger.debug("Absolute path " + uri.AbsolutePath);
			if (uri.Scheme.Equals("package")) {
				getAssetFromPackage(uri.Authority, uri.AbsolutePath, cb);
			} else if (uri.Scheme.Equals("http") || uri.Scheme.Equals("https")) {
				getAssetFromHttp(uri.Scheme, uri.Authority, uri.AbsolutePath, url, cb);
			}
		}

		public static Asset getAsset(string url) {
			if (!url.StartsWith("http://") && !url.StartsWith("file://") && !url.StartsWith("texture://")) {
				url = defaultLocation + "/" + url;
			}
			Asset a = new Asset(url);
			Logger.debug("PriveFenAssets.getAsset " + url + " returning " + (a == null) + ": " + a.GetType());
			return a;
		}

		public static Asset getAsset(AssetNode node) {
			string url = node.source;
			if (!url.StartsWith("http://") && !url.StartsWith("file://") && !url.StartsWith("texture://")) {
				url = defaultLocation + "/" + url;
			}
			Asset a = new Asset(url);
			Logger.debug("PriveFenAssets.getAsset " + url + " returning " + (a == null) + ": " + a.GetType());
			return a;
		}
		private static string cacheFileName(string packageId, string fileName, string md5) {
			// Two string hash codes as eight hex digits each, followed by the md5, so the name
			// changes whenever the md5 does.
			return packageId.GetHashCode().ToString("X8") + fileName.GetHashCode().ToString("X8") + md5;
		}
		// We want to cache, if we have this asset ...
		public static Asset getAsset(string url, Package package) {
			string md5 = null;
			string fileName = url;
			// A relative url keeps its original text in fileName for the package lookup and is
			// resolved against package.location for download; an absolute url is looked up by its
			// full text.
			if (!url.StartsWith("http://") && !url.StartsWith("file://") && !url.StartsWith("texture://")) {
				fileName = url;
				url = package.location + "/" + url;
			}
			string cacheFile = null;
			PackageFile file = package.getFileInfo(fileName);
			// Only files the package lists get a cache name built from their md5; others get a
			// null cache name.
			if (file != null) {
				Logger.debug("getAsset(string,Package): Getting " + url + " from package. Expected md5 " + file.md5);
				md5 = file.md5;
				cacheFile = cacheFileName(package.packageId, fileName, md5);
			} else {
				Logger.debug("getAsset(string,Package): " + url + " not in package");
				cacheFile = null;
			}
			return new Asset(url, cacheFile);
		}
		public static Asset getAsset(AssetNode node, Package package) {
			string url = node.source;
			return getAsset(url, package);
		}
	}
	public class AssetNode : BratazoObject {
		public Package package;
		public string name;
		public string mimeType;
		public string source;
		public string value;
		public List<AssetNode> children;

		/// <summary>
		/// Uses the overload without a package, so a relative source is resolved against
		/// defaultLocation.
		/// </summary>
		public Asset getAsset() {
			return AssetCache.getAsset(this);
		}
		public object getValue(string name) {
			return value;
		}
        // Equivalent to find '**'
		public static Dictionary<string,AssetNode> all(string path, AssetNode node) {
			Dictionary<string,AssetNode> ret = new Dictionary<string,AssetNode>();
			ret[path] = node;
			if (node.children != null) {
				foreach (AssetNode n in node.children) {
					Dictionary<string,AssetNode> atdn = all(path + "/" + n.name, n);
					foreach (string k in atdn.Keys) {
						ret[k]=atdn[k];
					}
				}
			}
			return ret;
		}
		// For path component comparison
		public static Dictionary<string,AssetNode> find11(string c, string path, AssetNode node) {
			Dictionary<string, AssetNode> ret = new Dictionary<string,AssetNode>();
			// Matches one pattern component against one node. It returns the node under path, or
			// for "**" the node with its whole subtree, and otherwise an empty dictionary.
			if (c.Equals("*")) {
				ret[path] = node;
			} else if (c.Equals("**")) {
				ret = all(path, node);
			} else if (c.Equals(node.name)) {
				ret[path] = node;
			}
			return ret;
		}
		// For startin path/match n 
		public static Dictionary<string,AssetNode> findn1(List<string> cs, string path, AssetNode node) {
			// Matches the first component against node, then offers the children of every match,
			// keyed by extended paths, to the remaining components through findnn. The recursion
			// ends when one component is left.
			Dictionary<string,AssetNode> di = find11(cs[0], path, node);
			if (cs.Count == 1) {
				return di;
			} else {
				Dictionary<string,AssetNode> dic = new Dictionary<string, AssetNode>();
				List<string> csn = cs.Skip(1).ToList();
				// For each node and path
				foreach (string k in di.Keys) {
					AssetNode an = di[k];
					Dictionary<string,AssetNode> di2 = new Dictionary<string, AssetNode>();
					if (an.children != null) {
						foreach (AssetNode a in an.children) {
							string p2 = k + "/" + a.name;
							di2[p2] = a;
						}
					}
					Dictionary<string,AssetNode> dic2 = findnn(csn, di2);
					foreach (string k2 in dic2.Keys) {
						dic[k2] = dic2[k2];
					}
				}
				return dic;
			}
		}
		public static Dictionary<string,AssetNode> findnn(List<string> cs,Dictionary<string,AssetNode> nodes) {
			// Runs findn1 on each candidate and merges the results; a path found twice keeps the
			// last result.
			Dictionary<string,AssetNode> ret = new Dictionary<string,AssetNode>();
			foreach (string k in nodes.Keys) {
				Dictionary<string,AssetNode> r = findn1(cs, k, nodes[k]);
				foreach (string k2 in r.Keys) {
					ret[k2] = r[k2];
				}
			}
			return ret;
		}
		public static Dictionary<string,AssetNode> find(string path, AssetNode node) {
			// Decompose into path components
			List<string> components = path.Split('/').ToList();
			// Need to have something to process
			Dictionary<string,AssetNode> d = new Dictionary<string, AssetNode>();
			d[node.name] = node;
			return findnn(components, d);
		}
		public Dictionary<string,AssetNode> find(string path) {
			return find (path, this);
		}
		// Find unique
		public AssetNode findUnique(string path) {
			Dictionary<string,AssetNode> d = find(path,this);
			// Returns the node only when exactly one path matched; zero or several matches give
			// null.
			if (d.Keys.Count == 1) {
				string k = d.Keys.First();
				return d[k];
			}
			return default(AssetNode);
		}
	}
}
