/*
 * Does the caller's part through DataBase: makes sure the Default Group exists, adds a domain and
 * its computers, runs one task over the computers, and prints what DataBase reads back.
 * Usage: Example DOMAIN COMPUTER [COMPUTER ...]
 */
using System;
using System.Data;
using FreeAdminTools_GarreVik;

class Program
{
    const int DomainType = 1;
    const int ComputerType = 2;

    static int Main(string[] args)
    {
        // A domain and at least one computer are required; otherwise the program exits with 1
        // before opening the database.
        if (args.Length < 2)
        {
            Console.Error.WriteLine("Usage: Example DOMAIN COMPUTER [COMPUTER ...]");
            return 1;
        }
        String domain = args[0];
        DataBase dataBase = new DataBase();
        // The tests show this deletes a database file holding no resources; the next DataBase call
        // creates the file and schema again.
        dataBase.createDbIfEmpty();

        // insertIntoResourceTable negates a revived id, so every id is used as its absolute value.
        int groupId = Math.Abs(dataBase.insertIntoResourceTable("Default Group", "Custom_Group", 4, 1, 1));
        // CustomGroup has no key, so checking first keeps a rerun from adding a second row for the
        // same group.
        if (!dataBase.checkCustomGroupEntry(groupId))
        {
            dataBase.insertIntoCustomGroup(groupId, 1, "Default Group", 0);
        }

        int domainId = Math.Abs(dataBase.insertIntoResourceTable(domain, domain, DomainType, 1, 1));
        // The tests show the update path also deactivates the domain's linked computers and drops
        // their managed entries, which the loop below adds back for the computers named now.
        if (dataBase.checkManagedDomainTableEntry(domainId))
        {
            dataBase.updateManagedDomainTable(domainId, domain, "", "", "", 1, domain.ToLower(), 1, 1, 1, 1);
        }
        else
        {
            dataBase.insertIntoManagedDomainTable(domainId, domain, "", "", "", 1, domain.ToLower(), 1, 1, 1, 1);
        }

        int taskId = dataBase.insertIntoTask("Example task", 1, "");
        for (int i = 1; i < args.Length; i++)
        {
            int computerId = Math.Abs(dataBase.insertIntoResourceTable(args[i], domain, ComputerType, 1, 1));
            if (!dataBase.checkManagedComputerTableEntry(computerId))
            {
                dataBase.insertIntoManagedComputerTable(computerId, "Windows", 1, "");
            }
            // DomainToComputerRel has no key, so the link is added only when missing.
            if (!dataBase.getDomainIdFromComputerId(computerId).Contains(domainId))
            {
                dataBase.insertIntoDomainToComputerTable(domainId, computerId);
            }
            dataBase.insertIntoTaskToResources(taskId, computerId, "Example task", 1, "applied to " + args[i]);
        }
        // The tests derive yet-to-apply as total minus the last three counts, so with 3 computers
        // the summary stores 3 - 3 - 0 - 0 = 0.
        dataBase.insertIntoTaskToGroup(taskId, groupId, args.Length - 1, args.Length - 1, 0, 0);

        Console.WriteLine("Managed domains:");
        print(dataBase.getManagedDomainTable());
        Console.WriteLine("Computers of " + domain + ": " + string.Join(", ", dataBase.getComputersFromDomain(domainId)));
        Console.WriteLine("Default Group members:");
        print(dataBase.getCustomGroupToMemberRel(groupId));
        Console.WriteLine("Task " + taskId + " per resource:");
        print(dataBase.getTaskToResources(taskId));
        return 0;
    }

    static void print(DataTable dataTable)
    {
        foreach (DataRow row in dataTable.Rows)
        {
            Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
        }
    }
}
