/*
 * Checks that four custom configuration sections round-trip through System.Configuration. Each
 * test writes ConfigText to its own temporary folder and opens it with OpenMappedExeConfiguration.
 * It then reads the entry given in the text, adds an element, saves, and opens the file again to
 * read both entries back. The configSections block maps each element name to a section class in
 * the TalraRio assembly, so the element and collection names in the text must match what those
 * classes declare. Dispose removes the folder, so no test sees another's saved changes.
 */
using System;
using System.Configuration;
using System.IO;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Interim;
using TalraRio.Entities.MediaPathAlias;
using TalraRio.Entities.Sync;
using Xunit;

namespace TalraRio.Tests
{
    /// <summary>
    /// Each configuration section is read from a config file the test writes, then saved back with
    /// an element added and read again.
    /// </summary>
    public class ConfigSectionTests : IDisposable
    {
        /// <summary>
        /// Each section holds exactly one entry, so after an Add the new element sits at index 1
        /// and the count is 2.
        /// </summary>
        private const string ConfigText = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""mediaPaths"" type=""TalraRio.Entities.MediaPathAlias.CustomMediaPathConfiguration, TalraRio"" />
    <section name=""syncProjects"" type=""TalraRio.Entities.Sync.SyncProjectConfiguration, TalraRio"" />
    <section name=""amsMappings"" type=""TalraRio.Entities.AMS.AMSMappingConfiguration, TalraRio"" />
    <section name=""interimMappings"" type=""TalraRio.Entities.Interim.InterimMappingConfiguration, TalraRio"" />
  </configSections>
  <mediaPaths>
    <CustomMediaPathCollection>
      <add connectionStringName=""Pipes"" absolutePathID=""p1"" mediaPathID=""3"" absolutePath=""/media/pipes"" />
    </CustomMediaPathCollection>
  </mediaPaths>
  <syncProjects>
    <SyncProjectCollection>
      <add syncProjectID=""s1"" sourceProjectName=""Field"" targetProjectName=""Master"" />
    </SyncProjectCollection>
  </syncProjects>
  <amsMappings>
    <AMSMappingConfigCollection>
      <add MappingConfigID=""m1"" ITDBName=""Pipes"" AMSType=""lucity"" AMSDBName=""LucityDB"" MappingDBPath=""/maps/lucity.xml"" CWUploadInsp=""true"" />
    </AMSMappingConfigCollection>
  </amsMappings>
  <interimMappings>
    <InterimMappingCollection>
      <add InterimMappingID=""i1"" InterimDBName=""Interim"" MasterDBName=""Master"" AcceptStatus=""Accepted"" PurgeMoved=""true"" />
    </InterimMappingCollection>
  </interimMappings>
</configuration>";

        private readonly string _dir;
        private readonly string _file;

        public ConfigSectionTests()
        {
            // A GUID in the folder name keeps each instance's file apart. xUnit makes a new
            // instance, and so a new file, for every test.
            _dir = Path.Combine(Path.GetTempPath(), "talrario-config-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            _file = Path.Combine(_dir, "app.config");
            File.WriteAllText(_file, ConfigText);
        }

        public void Dispose()
        {
            // Recursive, so the folder is removed together with the config file inside it.
            Directory.Delete(_dir, true);
        }

        private Configuration Open()
        {
            // ConfigurationUserLevel.None opens just the mapped file, with no per-user file
            // layered on it. Each call returns a new Configuration, which is what lets the reopen
            // after Save read what reached the disk.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = _file }, ConfigurationUserLevel.None);
        }

        [Fact]
        public void CustomMediaPaths()
        {
            Configuration config = Open();
            var paths = ((CustomMediaPathConfiguration)config.GetSection("mediaPaths")).customMediaPaths;
            Assert.Equal(3, paths[0].mediaPathID);
            Assert.Equal("/media/pipes", paths[0].absolutePath);

            // absolutePathID is left unset. The last assertion asks only that whatever value the
            // collection holds for it after Add survives the save and reload.
            paths.Add(new CustomMediaPath { connectionStringName = "Pipes", mediaPathID = 4, absolutePath = "/media/new" });
            // Writes the changed section back into the mapped file; without this the reopen below
            // would still see one entry.
            config.Save();

            // Reopened rather than reusing paths, so the assertions check the saved file, not the
            // in-memory collection.
            var read = ((CustomMediaPathConfiguration)Open().GetSection("mediaPaths")).customMediaPaths;
            Assert.Equal(2, read.Count);
            Assert.Equal(4, read[1].mediaPathID);
            Assert.Equal(paths[1].absolutePathID, read[1].absolutePathID);
        }

        [Fact]
        public void SyncProjects()
        {
            Configuration config = Open();
            var projects = ((SyncProjectConfiguration)config.GetSection("syncProjects")).SyncProjects;
            Assert.Equal("Master", projects[0].targetProjectName);

            // syncProjectID is left unset, and only the names are checked after the reload.
            projects.Add(new SyncProject { sourceProjectName = "Field2", targetProjectName = "Master" });
            config.Save();

            var read = ((SyncProjectConfiguration)Open().GetSection("syncProjects")).SyncProjects;
            Assert.Equal(2, read.Count);
            Assert.Equal("Field2", read[1].sourceProjectName);
        }

        [Fact]
        public void AMSMappings()
        {
            Configuration config = Open();
            var mappings = ((AMSMappingConfiguration)config.GetSection("amsMappings")).CustomMappingConfigs;
            // The text spells the type in lower case, so this passes only if the section maps the
            // attribute to AMSType.Lucity regardless of case.
            Assert.Equal(AMSType.Lucity, mappings[0].AMSType);
            Assert.True(mappings[0].CWUploadInsp);

            // MappingConfigID and CWUploadInsp are not set; the reload checks only the type and
            // the database name.
            mappings.Add(new AMSMappingConfig { ITDBName = "Pipes", AMSType = AMSType.Cityworks, AMSDBName = "CW", MappingDBPath = "/maps/cw.xml" });
            config.Save();

            var read = ((AMSMappingConfiguration)Open().GetSection("amsMappings")).CustomMappingConfigs;
            Assert.Equal(2, read.Count);
            Assert.Equal(AMSType.Cityworks, read[1].AMSType);
            Assert.Equal("CW", read[1].AMSDBName);
        }

        [Fact]
        public void InterimMappings()
        {
            Configuration config = Open();
            var mappings = ((InterimMappingConfiguration)config.GetSection("interimMappings")).CustomInterimMapping;
            Assert.True(mappings[0].PurgeMoved);

            // PurgeMoved is set false on purpose, the opposite of the entry in the text, so the
            // reload shows that a false value is written and read back.
            mappings.Add(new InterimMapping { InterimDBName = "Interim2", MasterDBName = "Master2", AcceptStatus = "Done", PurgeMoved = false });
            config.Save();

            var read = ((InterimMappingConfiguration)Open().GetSection("interimMappings")).CustomInterimMapping;
            Assert.Equal(2, read.Count);
            Assert.Equal("Interim2", read[1].InterimDBName);
            Assert.False(read[1].PurgeMoved);
        }
    }
}
