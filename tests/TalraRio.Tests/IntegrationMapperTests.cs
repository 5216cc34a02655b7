/*
 * Round-trips an IntegrationMapping through XMLIntegrationMapper. writeIntegrationXML stores one
 * ML query with a masked field and a lookup, plus one media path, and readIntegrationXML must
 * return those nested values. Neither call takes a location, so the write and the read must use
 * the same one on their own.
 */
using System.Collections.Generic;
using TalraRio.Entities.Sync;
using Xunit;

namespace TalraRio.Tests
{
    public class IntegrationMapperTests
    {
        [Fact]
        public void MappingWrittenComesBackWithItsMask()
        {
            var mask = new IntegrationMask { SplitString = "-", StartIndex = 2, LookUp = new List<IntegrationLookups> { new IntegrationLookups { LookupText = "RD", LookupReplacement = "Road" } } };
            var mapping = new IntegrationMapping
            {
                Queries = new List<IntegrationQueries>
                {
                    new IntegrationQueries { TargetTable = "ML", Map = new List<IntegrationMap> { new IntegrationMap { ExternalField = "ASSET", ITField = "ML_Name", ITLength = 40, Mask = mask } } }
                },
                MediaPath = new List<IntegrationMediaPath> { new IntegrationMediaPath { DBValue = "V1", UNCPath = "/media", ReadPath = true } }
            };
            var mapper = new XMLIntegrationMapper();

            mapper.writeIntegrationXML(mapping);
            IntegrationMapping read = mapper.readIntegrationXML();

            // The nested Assert.Single calls check that exactly one query and one map entry came
            // back.
            IntegrationMap map = Assert.Single(Assert.Single(read.Queries).Map);
            Assert.Equal("ML_Name", map.ITField);
            Assert.Equal(40, map.ITLength);
            Assert.Equal("-", map.Mask.SplitString);
            Assert.Equal(2, map.Mask.StartIndex);
            Assert.Equal("Road", Assert.Single(map.Mask.LookUp).LookupReplacement);
            Assert.Equal("/media", Assert.Single(read.MediaPath).UNCPath);
        }
    }
}
