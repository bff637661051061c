/*
 * Runs DataBase against a fresh SQLite file in a temporary directory of its own, and calls
 * SQLiteImplementaion directly where DataBase has no setter or reader. The constructor makes that
 * directory the working directory so the relative DataBaseName lands there, and Dispose restores
 * the old one before deleting it. xUnit builds a new instance per test, so no test sees another's
 * rows. Two helpers read IS_ACTIVE and build a domain with one linked, managed computer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using FreeAdminTools_GarreVik;
using Xunit;

// DataBase and SQLiteImplementaion use a relative file name, and the working directory belongs to
// the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataBaseTests : IDisposable
{
    readonly string previousDirectory = Directory.GetCurrentDirectory();
    /// <summary>
    /// A random name gives each test instance its own directory, and so its own empty database.
    /// </summary>
    readonly string workDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly DataBase db = new DataBase();

    public DataBaseTests()
    {
        Directory.CreateDirectory(workDirectory);
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        // Restored first so the directory being deleted, database file and all, is no longer the
        // working directory.
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    int isActive(int resourceId)
    {
        // Compared through Convert because SQLite returns integers as long, as the ItemArray
        // checks with 20L show.
        return Convert.ToInt32(db.getParticulerResource(resourceId).Rows[0]["IS_ACTIVE"]);
    }

    /// <summary>
    /// Adds a domain resource of type 1 and a computer of type 2, their managed entries and the
    /// link between them; returns the domain id and hands back the computer id.
    /// </summary>
    int addDomainWithComputer(out int computer)
    {
        int domain = db.insertIntoResourceTable("CORP", "CORP", 1, 1, 1);
        computer = db.insertIntoResourceTable("PC-01", "CORP", 2, 1, 1);
        db.insertIntoManagedDomainTable(domain, "corp.local", "DC01", "admin", "secret", 1, "corp.local", 1, 1, 1, 1);
        db.insertIntoManagedComputerTable(computer, "Windows", 1, "");
        db.insertIntoDomainToComputerTable(domain, computer);
        return domain;
    }

    [Fact]
    public void ResourcesAreAddedDeactivatedRevivedAndListed()
    {
        int id = db.insertIntoResourceTable("PC-01", "CORP", 2, 1, 1);
        Assert.True(id > 0);
        Assert.True(db.updateResourceTable(id, "PC-01", "CORP", 2, 0, 1));
        Assert.Equal(0, isActive(id));

        // Inserting the same name, domain and type again revives the row: the id comes back
        // negated and IS_ACTIVE returns to 1 even though 0 was passed.
        Assert.Equal(-id, db.insertIntoResourceTable("PC-01", "CORP", 2, 0, 1));
        Assert.Equal(1, isActive(id));

        int other = db.insertIntoResourceTable("PC-02", "CORP", 2, 1, 1);
        Assert.Equal(2, db.getResourceTable().Rows.Count);
        Assert.Equal("PC-02", db.getParticulerResource(other).Rows[0]["NAME"]);
    }

    [Fact]
    public void CreateDbIfEmptyDeletesOnlyAFileWithNoResources()
    {
        // Any call opens a connection that creates the file and schema; with no resources,
        // createDbIfEmpty then deletes it.
        db.getResourceTable();
        Assert.True(File.Exists(DataBase.DataBaseName));
        db.createDbIfEmpty();
        Assert.False(File.Exists(DataBase.DataBaseName));

        db.insertIntoResourceTable("PC-01", "CORP", 2, 1, 1);
        db.createDbIfEmpty();
        Assert.True(File.Exists(DataBase.DataBaseName));
    }

    [Fact]
    public void ManagedDomainsListOnlyVerifiedCredentials()
    {
        int corp = db.insertIntoResourceTable("CORP", "CORP", 1, 1, 1);
        int home = db.insertIntoResourceTable("HOME", "HOME", 1, 1, 1);
        int work = db.insertIntoResourceTable("WORK", "WORK", 1, 1, 1);
        db.insertIntoManagedDomainTable(corp, "corp.local", "DC01", "admin", "secret", 1, "corp.local", 1, 1, 1, 1);
        db.insertIntoManagedDomainTable(home, "HOME", "", "user", "pw", 0, "", 0, 1, 1, 1);
        // WORK differs from HOME only in the second-to-last argument being 0, and it is the one
        // left out of the listing.
        db.insertIntoManagedDomainTable(work, "WORK", "", "guest", "pw2", 0, "", 0, 1, 0, 1);

        DataTable table = db.getManagedDomainTable();
        Assert.Equal(2, table.Rows.Count);
        // Each listed row holds id, AD domain name, Domain or Workgroup from IS_AD_DOMAIN 1 or 0,
        // controller and user name, with no password.
        Assert.Equal(new object[] { corp, "corp.local", "Domain", "DC01", "admin" }, table.Rows[0].ItemArray);
        Assert.Equal(new object[] { home, "HOME", "Workgroup", "", "user" }, table.Rows[1].ItemArray);
        Assert.Equal(new List<int> { corp, home }, db.getManagedDomainResourceIds());
        // getThisDomain gives name, IS_AD_DOMAIN as the string "0", controller, user name and
        // password, and still finds the WORK domain the listing skips.
        Assert.Equal(new object[] { "WORK", "0", "", "guest", "pw2" }, db.getThisDomain(work).Rows[0].ItemArray);
    }

    [Fact]
    public void UpdateManagedDomainRewritesTheDomainAndDetachesItsComputers()
    {
        int domain = addDomainWithComputer(out int computer);
        db.updateResourceTable(domain, "CORP", "CORP", 1, 0, 1);

        Assert.True(db.updateManagedDomainTable(domain, "corp.example", "DC02", "root", "new", 1, "corp.example", 1, 1, 1, 1));
        Assert.Equal(new object[] { "corp.example", "1", "DC02", "root", "new" }, db.getThisDomain(domain).Rows[0].ItemArray);
        Assert.Equal(1, isActive(domain));
        // The update also deactivates the linked computer and removes its managed entry.
        Assert.Equal(0, isActive(computer));
        Assert.False(db.checkManagedComputerTableEntry(computer));
    }

    [Fact]
    public void DeleteThisDomainDeactivatesTheDomainAndItsComputers()
    {
        int domain = addDomainWithComputer(out int computer);

        // Deleting a domain deactivates its resource row rather than removing it, so isActive can
        // still read it.
        Assert.True(db.deleteThisDomain(domain));
        Assert.Equal(0, isActive(domain));
        Assert.Equal(0, isActive(computer));
        Assert.False(db.checkManagedComputerTableEntry(computer));
        Assert.False(db.checkManagedDomainTableEntry(domain));
    }

    [Fact]
    public void ManagedComputersJoinTheDefaultGroupOnceAndCanBeRemoved()
    {
        int group = db.insertIntoResourceTable("Default Group", "Custom_Group", 4, 1, 1);
        db.insertIntoCustomGroup(group, 1, "Default Group", 0);
        int computer = db.insertIntoResourceTable("PC-01", "CORP", 2, 1, 1);

        Assert.True(db.insertIntoManagedComputerTable(computer, "Windows", 1, ""));
        Assert.True(db.checkManagedComputerTableEntry(computer));
        Assert.True(db.removeThisComputer(computer));
        Assert.Equal(0, isActive(computer));
        Assert.False(db.checkManagedComputerTableEntry(computer));

        Assert.True(db.insertIntoManagedComputerTable(computer, "Windows", 1, ""));
        // The check is true only for exactly one matching row, as the duplicate case in
        // CustomGroupsAndMembers shows, so after two inserts the group holds one member row for
        // the computer.
        Assert.True(db.checkCustomGroupToMemberRelEntry(group, computer));
    }

    [Fact]
    public void DomainComputerLinksReadBothWays()
    {
        db.insertIntoDomainToComputerTable(10, 20);
        db.insertIntoDomainToComputerTable(10, 21);
        db.insertIntoDomainToComputerTable(11, 20);

        // Each direction returns ids in the order inserted: domain 10 has computers 20 and 21,
        // computer 20 belongs to domains 10 and 11.
        Assert.Equal(new List<int> { 20, 21 }, db.getComputersFromDomain(10));
        Assert.Equal(new List<int> { 10, 11 }, db.getDomainIdFromComputerId(20));
    }

    [Fact]
    public void CustomGroupsAndMembers()
    {
        Assert.True(db.insertIntoCustomGroup(7, 1, "Servers", 1));
        Assert.True(db.checkCustomGroupEntry(7));
        Assert.Single(db.getCustomGroup().Rows);

        db.insertIntoCustomGroupToMemberRel(7, 20);
        db.insertIntoCustomGroupToMemberRel(7, 21);
        db.insertIntoCustomGroupToMemberRel(7, 21);
        Assert.True(db.checkCustomGroupToMemberRelEntry(7, 20));
        // Member 21 was added twice, and the check reports false for two matching rows.
        Assert.False(db.checkCustomGroupToMemberRelEntry(7, 21));

        Assert.True(db.deleteCustomGroupToMemberRelEntry(7, 20));
        Assert.False(db.checkCustomGroupToMemberRelEntry(7, 20));
        // Removing member 20 leaves both rows for member 21.
        Assert.Equal(2, db.getCustomGroupToMemberRel(7).Rows.Count);

        Assert.True(db.removeThisCustomGroup(7));
        Assert.False(db.checkCustomGroupEntry(7));
    }

    [Fact]
    public void TasksAreAddedUpdatedAndDeleted()
    {
        int task = db.insertIntoTask("Patch", 0, "queued");
        Assert.True(task > 0);
        // The update changes name and status but keeps the remarks given at insert.
        Assert.True(db.updateATask(task, "Patch now", 2));
        DataRow row = db.getTask(task).Rows[0];
        Assert.Equal("Patch now", row["TASK_NAME"]);
        Assert.Equal(2, Convert.ToInt32(row["STATUS"]));
        Assert.Equal("queued", row["REMARKS"]);

        Dictionary<string, object> oldTimes = new Dictionary<string, object> { { "INITIATED_TIME", "old" }, { "STATUS_UPDATED_TIME", "old" } };
        // Both times are set to "old" directly, since DataBase has no setter, so that the effect
        // of the next call on each can be seen.
        new SQLiteImplementaion().updateWithCriteria("Task", oldTimes, new Dictionary<string, object> { { "TASK_ID", task } });
        Assert.True(db.updateATaskInitiatedTime(task));
        row = db.getTask(task).Rows[0];
        Assert.NotEqual("old", row["INITIATED_TIME"]);
        Assert.Equal("old", row["STATUS_UPDATED_TIME"]);

        Assert.True(db.deleteThisTask(task));
        // A deleted task reads back as an empty table, not null.
        Assert.Empty(db.getTask(task).Rows);
    }

    [Fact]
    public void TaskResultsAreKeptPerTaskAndResource()
    {
        db.insertIntoTaskToResources(5, 20, "Patch", 0, "");
        db.insertIntoTaskToResources(5, 21, "Patch", 0, "");
        db.insertIntoTaskToResources(6, 20, "Other", 0, "");

        // Only the row matching both task 5 and resource 20 changes; the other task 5 row and the
        // task 6 row for resource 20 keep empty remarks.
        Assert.True(db.updateTaskToResources(5, 20, "Patch", 1, "done"));
        Assert.Equal(2, db.getTaskToResources(5).Rows.Count);
        DataTable updated = db.getTaskToParticularResource(5, 20);
        Assert.Single(updated.Rows);
        Assert.Equal("done", updated.Rows[0]["REMARKS"]);
        Assert.Equal("", db.getTaskToParticularResource(5, 21).Rows[0]["REMARKS"]);
        Assert.Equal("", db.getTaskToParticularResource(6, 20).Rows[0]["REMARKS"]);
    }

    [Fact]
    public void GroupTaskSummaryDerivesYetToApply()
    {
        SQLiteImplementaion sqlite = new SQLiteImplementaion();
        Dictionary<string, object> key = new Dictionary<string, object> { { "GROUP_RESOURCE_ID", 7 }, { "TASK_ID", 5 } };

        Assert.True(db.insertIntoTaskToGroup(5, 7, 10, 4, 2, 1));
        // Yet-to-apply is derived from the other counts: 10 - 4 - 2 - 1 = 3.
        Assert.Equal(3, Convert.ToInt32(sqlite.selectWithCriteria("GroupTaskStatusSummary", key).Rows[0]["YET_TO_APPLY_COUNT"]));
        Assert.True(db.updateTaskToGroup(5, 7, 10, 6, 3, 0));
        // After the update, 10 - 6 - 3 - 0 = 1.
        Assert.Equal(1, Convert.ToInt32(sqlite.selectWithCriteria("GroupTaskStatusSummary", key).Rows[0]["YET_TO_APPLY_COUNT"]));
    }

    [Fact]
    public void RecentTaskLinksAreDeletedByOwnerAndToolWhateverTheTask()
    {
        db.insertIntoRecentTaskGroupRel(1, 7, 100);
        db.insertIntoRecentTaskGroupRel(2, 7, 100);
        db.insertIntoRecentTaskGroupRel(3, 7, 200);
        // Deletion matches group 7 and tool 100 whatever the task, so tasks 1 and 2 go and task 3
        // under tool 200 stays.
        Assert.True(db.deleteRecentTaskGroupRel(7, 100));
        Assert.Empty(db.getRecentTaskGroupRel(7, 100).Rows);
        Assert.Single(db.getRecentTaskGroupRel(7, 200).Rows);

        db.insertIntoRecentTaskResourceRel(1, 20, 100);
        db.insertIntoRecentTaskResourceRel(2, 20, 100);
        db.insertIntoRecentTaskResourceRel(3, 20, 200);
        Assert.True(db.deleteRecentTaskResourceRel(20, 100));
        Assert.Empty(db.getRecentTaskResourceRel(20, 100).Rows);
        Assert.Single(db.getRecentTaskResourceRel(20, 200).Rows);
    }

    [Fact]
    public void ResourceExtnUpdatesLeaveTheOtherAddress()
    {
        db.insertIntoResourceExtn(20, 2, "00-11-22-33-44-55", "192.0.2.5", "255.255.255.0");
        // The IP update sets address and subnet mask and keeps the MAC; integer columns read back
        // as long.
        Assert.True(db.updateResourceExtnIpAddress(20, 2, "192.0.2.6", "255.255.0.0"));
        Assert.Equal(new object[] { 20L, 2L, "00-11-22-33-44-55", "192.0.2.6", "255.255.0.0" }, db.getResourceExtn(20).Rows[0].ItemArray);
        // The MAC update also writes the subnet mask and keeps the IP address.
        Assert.True(db.updateResourceExtnMacAddress(20, 2, "66-77-88-99-AA-BB", "255.255.255.0"));
        Assert.Equal(new object[] { 20L, 2L, "66-77-88-99-AA-BB", "192.0.2.6", "255.255.255.0" }, db.getResourceExtn(20).Rows[0].ItemArray);
    }

    [Fact]
    public void ErrorsGiveNullOrFalseAndMissesAreNotErrors()
    {
        SQLiteImplementaion sqlite = new SQLiteImplementaion();
        Dictionary<string, object> row = new Dictionary<string, object> { { "TASK_ID", 42 }, { "TASK_NAME", "Patch" } };
        // A missing table makes selectWithCriteria return null instead of throwing.
        Assert.Null(sqlite.selectWithCriteria("NoSuchTable", new Dictionary<string, object>()));
        Assert.True(sqlite.Insert("Task", row));
        // The same TASK_ID clashes with Task's primary key, so the second insert returns false.
        Assert.False(sqlite.Insert("Task", row));

        // Id 999 matches nothing: writes still report true and reads give empty tables or lists.
        Assert.True(db.updateATask(999, "None", 1));
        Assert.True(db.removeThisComputer(999));
        Assert.True(db.deleteThisDomain(999));
        Assert.Empty(db.getParticulerResource(999).Rows);
        Assert.Empty(db.getThisDomain(999).Rows);
        Assert.Empty(db.getComputersFromDomain(999));
        Assert.False(db.checkManagedDomainTableEntry(999));
    }
}
