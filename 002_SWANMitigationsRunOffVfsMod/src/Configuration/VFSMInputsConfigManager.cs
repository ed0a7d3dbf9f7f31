/*
 * Loads the inputs configuration once from a fixed file name in the application base directory and
 * caches it in a static field, so later calls get the same instance. A lock stops concurrent first
 * calls from loading twice, and any read or parse error becomes a FOCUSException.
 */
using SWAN.Infrastructure.Errors;
using SWAN.Infrastructure.IOHelpers;
using System;
using System.IO;
using System.Xml.Serialization;
namespace SWAN.Mitigations.RunOff.VfsMod.Configuration;

/// <summary>
/// Utility class for loading the VFSMInputsConfig from an XML file.
/// </summary>
public class VFSMInputsConfigManager
{
    public const string ConfigFilename = "VFSMInputs.config";

    private VFSMInputsConfigManager() { }

    private static VFSMInputsConfig cachedConfig;

    private static readonly object Padlock = new();

    public static VFSMInputsConfig GetVFSMInputsConfig()
    {
        // The null check and the load both run inside the lock, so only one thread loads; a failed
        // load leaves the cache null, and the next call tries again.
        lock (Padlock)
        {
            if (cachedConfig == null)
            {
                LoadConfig();
            }

            return cachedConfig;
        }
    }

    private static void LoadConfig()
    {
        var serializer = new XmlSerializer(typeof(VFSMInputsConfig));
        string filepath = $"{IOHelper.EnsureDirectorySeparator(AppDomain.CurrentDomain.SetupInformation.ApplicationBase)}{ConfigFilename}";
        StreamReader reader = null;
        try
        {
            reader = new StreamReader(filepath);
            cachedConfig = (VFSMInputsConfig)serializer.Deserialize(reader);
        }
        catch
        {
            // The caught exception is not passed on, so the caller sees only this message.
            throw new FOCUSException("Error loading configuration file for VFS Input Files." + Environment.NewLine +
                "Please ensure the file exists and contains valid values for the parameters.");
        }
        finally
        {
            reader?.Close();
        }
    }
}
