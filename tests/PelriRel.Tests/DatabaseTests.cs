using System.Linq;
using Xunit;

namespace PelriRel.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void PlantSetIsReadBackInTheTree()
        {
            using (TestEnv env = new TestEnv())
            {
                int id = DBPlant.SetPlant(Database.MasterDBPath, 0, new Database.PlantData { Name = "Plant A" });
                Database db = new Database();
                Assert.True(db.ReadDatabase());
                Assert.Equal(new[] { "Plant A" }, db.PlantDatas.Select(p => p.Name));
                Assert.Equal(id, db.PlantDatas[0].PlantID);
            }
        }
    }
}
