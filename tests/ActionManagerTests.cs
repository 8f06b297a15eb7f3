/*
 * Checks ActionManager against the test database. A connection test must fail with a wrong
 * password and pass with the right one. The Warehouse Pro settings count as compatible only when
 * configkey12 is 0 and configkey23 is 1. The mapping tables are created once and can be dropped.
 * Every test starts from TestDb.Connect.
 */
using Xunit;

namespace WarehousePro_1C.Tests
{
    public class ActionManagerTests
    {
        [Fact]
        public void TestConnectionNeedsTheRightPassword()
        {
            TestDb.Connect();
            ActionManager.password = "wrong";
            Assert.False(ActionManager.CreateAndTestConnection());
            ActionManager.password = TestDb.Password;
            Assert.True(ActionManager.CreateAndTestConnection());
        }

        [Theory]
        [InlineData("('configkey12', '0', -1), ('configkey23', '1', -1)", true)]
        [InlineData("('configkey12', '1', -1), ('configkey23', '1', -1)", false)]
        [InlineData("('configkey12', '0', -1), ('configkey23', '2', -1)", false)]
        [InlineData(null, false)]
        public void WarehouseProSettingsMustDisableNegativeQuantitiesAndLots(string rows, bool compatible)
        {
            TestDb.Connect();
            if (rows != null)
                TestDb.Execute("INSERT INTO Configuration VALUES " + rows);
            Assert.Equal(compatible, ActionManager.InitWarehouseProSettings());
        }

        [Fact]
        public void SyncTablesAreCreatedOnceAndDropped()
        {
            TestDb.Connect();
            ActionManager.CheckCreateSyncTables();
            ActionManager.CheckCreateSyncTables();
            // Calling it a second time must not add a second seed row: Operations_1C holds one row
            // with ID 0 and an ID_1C that prints as a single space.
            Assert.Equal(new[] { "0| " }, TestDb.Rows("SELECT ID, ID_1C FROM Operations_1C"));
            Assert.Empty(TestDb.Rows("SELECT ID FROM Objects_1C"));

            ActionManager.DropSyncTables();
            // SHOW TABLES is MySQL syntax; the escaped underscore makes LIKE match a literal "_1C"
            // instead of any character followed by "1C".
            Assert.Empty(TestDb.Rows("SHOW TABLES LIKE '%\\_1C%'"));
        }
    }
}
