/*
 * Plain data holders for asset-bundle building: global build and download settings, the recorded
 * state of one built bundle, and one bundle's asset lists, GUID lists and parent/child names.
 */
using System.Collections.Generic;

public class BMConfiger
{
  public bool deterministicBundle = false;
  public bool compress = true;
  public bool useCRC = false;
  public bool useCache = true;
  public int bmVersion = 0;
  public string bundleSuffix = "assetBundle";
  public string buildOutputPath = string.Empty;
  public int downloadThreadsCount = 1;
  public int downloadRetryTime = 2;
}

public class BundleBuildState
{
  public string bundleName = string.Empty;
  /// <summary>
  /// The -1 defaults here and in size and changeTime lie outside real sizes and times, so they can
  /// mark fields that have not been filled.
  /// </summary>
  public int version = -1;
  public uint crc = 0;
  public long size = -1;
  public long changeTime = -1;
  public string[] lastBuildDependencies = null;
}

public class BundleData
{
  public List<string> dependAssets = new List<string>();
  public List<string> includs = new List<string>();

  public string name = string.Empty;

  public List<string> dependGUIDs = new List<string>();
  public List<string> includeGUIDs = new List<string>();

  public string parent = string.Empty;
  public List<string> children = new List<string>();

  public bool sceneBundle;
  public int priority;
}
