using System;
using System.Collections.Generic;
using System.Linq;
using Renneren.Platform.Common.Library.Elastic.Models;
using Renneren.Platform.Common.Library.Elastic.Repository;
using Renneren.Platform.Common.Library.Elastic.Repository.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennerenPlatform.Tests
{
    // Needs the Elasticsearch stand-in: stubs/elasticsearch/start.
    public class RepositoryTests
    {
        readonly string tag = Guid.NewGuid().ToString("N");
        static readonly DateTime Day = new DateTime(2026, 3, 1, 12, 0, 0);

        /// <summary>
        /// Both dates are set to the same day, and the tag goes into hostname.
        /// </summary>
        devices Device(string name, string os, int day) =>
            new devices { devicename = name, hostname = tag, osname = os, updatedate = Day.AddDays(day), createdate = Day.AddDays(day) };

        /// <summary>
        /// Returns the list so the test keeps the ids the documents got before insertion.
        /// </summary>
        List<devices> Saved(params devices[] list)
        {
            DevicesRepository.Instance.BulkInsert(list.ToList());
            return list.ToList();
        }

        /// <summary>
        /// Sorted by name, so these assertions don't depend on the order the repository returns.
        /// </summary>
        IEnumerable<string> Names(IEnumerable<devices> found) => found.Where(d => d.hostname == tag).Select(d => d.devicename).OrderBy(n => n);

        [Fact]
        public void Stores_and_reads_documents()
        {
            var repository = DevicesRepository.Instance;
            var first = Device("web", "linux", 0);
            Assert.True(repository.Save(first).IsValid);
            // IndexExist is checked after a save, when the index must be there.
            Assert.True(repository.IndexExist());

            var read = repository.Get(first.id);
            Assert.Equal(first.devicename, read.devicename);
            Assert.Equal(first.updatedate, read.updatedate);
            // An id never stored gives null rather than an error.
            Assert.Null(repository.Get(Guid.NewGuid()));

            // Counted before inserting two more, which relies on no other test writing in between.
            var count = repository.CountDoc();
            Saved(Device("db", "linux", 1), Device("mail", "windows", 2));
            Assert.Equal(count + 2, repository.CountDoc());
            // All returns documents of every test; Names keeps the three with this tag.
            Assert.Equal(new[] { "db", "mail", "web" }, Names(repository.All()));
        }

        [Fact]
        public void Updates_documents_one_by_one_and_in_bulk()
        {
            var list = Saved(Device("web", "linux", 0), Device("db", "linux", 1));
            list[0].osname = "windows";
            Assert.True(DevicesRepository.Instance.Update(list[0]).IsValid);
            Assert.Equal("windows", DevicesRepository.Instance.Get(list[0].id).osname);

            // Every name changes, so BulkUpdate has to write both documents for the check below to
            // pass.
            list.ForEach(d => d.devicename += "-2");
            Assert.True(DevicesRepository.Instance.BulkUpdate(list).IsValid);
            Assert.Equal(new[] { "db-2", "web-2" }, list.Select(d => DevicesRepository.Instance.Get(d.id).devicename).OrderBy(n => n));
        }

        [Fact]
        public void Deletes_documents_one_by_one_and_in_bulk()
        {
            var list = Saved(Device("web", "linux", 0), Device("db", "linux", 1), Device("mail", "linux", 2));
            // Deleting succeeds once; a second delete of the same id reports false.
            Assert.True(DevicesRepository.Instance.Delete(list[0].id));
            Assert.False(DevicesRepository.Instance.Delete(list[0].id));
            Assert.True(DevicesRepository.Instance.BulkDelete(list.Skip(1)));
            Assert.Empty(Names(DevicesRepository.Instance.All()));
            // A bulk delete of an empty list reports false.
            Assert.False(DevicesRepository.Instance.BulkDelete(new List<devices>()));
        }

        [Fact]
        public void Searches_by_exact_values_words_and_date_ranges()
        {
            // Created on days 0, 5 and 10: web, db and mail.
            Saved(Device("web", "linux", 0), Device("db", "linux", 5), Device("mail", "windows", 10));
            var repository = DevicesRepository.Instance;

            // Every field must match exactly: the tag and "linux" give db and web.
            Assert.Equal(new[] { "db", "web" }, Names(repository.Search(new BaseSearchModel { Fields = new Dictionary<string, object> { ["hostname"] = tag, ["osname"] = "linux" } })));
            // Returns documents whose osname differs; Names leaves mail as the only one with this
            // tag.
            Assert.Equal(new[] { "mail" }, Names(repository.SearchNotEquals(new BaseSearchModel { Fields = new Dictionary<string, object> { ["osname"] = "linux" } })));
            // Either field is enough: db matches by name and mail by osname "windows".
            Assert.Equal(new[] { "db", "mail" }, Names(repository.SearchContains(new BaseSearchModel { Fields = new Dictionary<string, object> { ["devicename"] = "db", ["osname"] = "windows" } })));
            // The range from day 1 to day 10 gives db alone, so mail, created on day 10 itself,
            // lies outside the range.
            Assert.Equal(new[] { "db" }, Names(repository.SearchDateRange(new BaseSearchModel
            {
                Fields = new Dictionary<string, object> { ["updatedate"] = new List<DateTime> { Day.AddDays(1), Day.AddDays(10) }, ["hostname"] = tag }
            })));

            // logtypename is a text field: match finds any of its words, match_phrase only the words in order.
            var log = new helioslogs { logtypename = "Disk Space Alert " + tag, itemname = tag, createdate = Day };
            RennerenLogsRepository.Instance.Save(log);
            RennerenLogsRepository.Instance.Save(new helioslogs { logtypename = "Alert", createdate = Day });
            // Matches although the query's "space" is lower case and the stored word isn't.
            Assert.Contains(RennerenLogsRepository.Instance.SearchContains(new BaseSearchModel { Fields = new Dictionary<string, object> { ["logtypename"] = "space " + tag } }), l => l.id == log.id);
            // Search on a text field needs the words in this order, which the stored "Space Alert"
            // meets.
            Assert.Contains(RennerenLogsRepository.Instance.Search(new BaseSearchModel { Fields = new Dictionary<string, object> { ["logtypename"] = "space alert " + tag } }), l => l.id == log.id);
            // The same words in a different order must not find the entry.
            Assert.DoesNotContain(RennerenLogsRepository.Instance.Search(new BaseSearchModel { Fields = new Dictionary<string, object> { ["logtypename"] = "alert space " + tag } }), l => l.id == log.id);
        }

        [Fact]
        public void Searches_log_entries_ip_lists_and_service_ports_by_date_range()
        {
            // Documents of days 0, 5 and 10, in UTC, with the tag; the range from day 0 to day 10 (both left out) holds day 5 alone.
            int Found<T>(BaseRepository<T> repository, string tagField, Func<DateTime, T> document) where T : BaseEntity
            {
                repository.BulkInsert(new[] { 0, 5, 10 }.Select(day => document(DateTime.SpecifyKind(Day.AddDays(day), DateTimeKind.Utc))).ToList());
                return repository.SearchDateRange(new BaseSearchModel
                {
                    Fields = new Dictionary<string, object> { ["createdate"] = new List<DateTime> { Day, Day.AddDays(10) }, [tagField] = tag }
                }).Count();
            }

            // Each repository gets three documents and must return one; the tag sits in itemname
            // for logs and in name for the other two.
            Assert.Equal(new[] { 1, 1, 1 }, new[]
            {
                Found(RennerenLogsRepository.Instance, "itemname", date => new helioslogs { itemname = tag, createdate = date }),
                Found(IpListRepository.Instance, "name", date => new iplist { name = tag, createdate = date }),
                Found(ServicePortRepository.Instance, "name", date => new serviceports { name = tag, createdate = date })
            });
        }

        [Fact]
        public void Searches_a_tree_of_fields_with_and_or_not_and_regexp()
        {
            // Created on days 0 to 3, so in createdate order: web-1, web-2, db-1, db-2.
            Saved(Device("web-1", "linux", 0), Device("web-2", "windows", 1), Device("db-1", "linux", 2), Device("db-2", "bsd", 3));
            // A leaf compares one field with a value, by default for equality; a node joins two
            // subtrees with And or Or.
            FieldModel Leaf(string key, object value, FieldIsEqual equal = FieldIsEqual.EqualTo) => new FieldModel { FieldKey = key, FieldValue = value, Equal = equal };
            FieldModel Node(FieldModel left, FieldAndOr andOr, FieldModel right) => new FieldModel { LeftChildField = left, RightChildField = right, AndOr = andOr };
            // Every query is And-ed with the tag and ordered by createdate, so the expected names
            // are in creation order, not by name.
            IEnumerable<string> Find(FieldModel fields, FieldOrderBy order = FieldOrderBy.ASC) => DevicesRepository.Instance
                .SearchMultipleFields(new MultiFieldSearchModel { Fields = Node(Leaf("hostname", tag), FieldAndOr.And, fields), OrderBy = order, OrderByField = "createdate" })
                .Select(d => d.devicename);

            Assert.Equal(new[] { "web-1", "db-1" }, Find(Leaf("osname", "linux")));
            Assert.Equal(new[] { "db-1", "web-1" }, Find(Leaf("osname", "linux"), FieldOrderBy.DESC));
            // Or adds web-2 to the two linux devices.
            Assert.Equal(new[] { "web-1", "web-2", "db-1" }, Find(Node(Leaf("osname", "linux"), FieldAndOr.Or, Leaf("devicename", "web-2"))));
            // NotEqualTo under And removes web-1 from the linux devices.
            Assert.Equal(new[] { "db-1" }, Find(Node(Leaf("osname", "linux"), FieldAndOr.And, Leaf("devicename", "web-1", FieldIsEqual.NotEqualTo))));
            // The pattern has to match a whole name: "db-[0-9]" finds db-1 and db-2, while "db"
            // alone finds nothing below.
            Assert.Equal(new[] { "db-1", "db-2" }, Find(Leaf("devicename", "db-[0-9]", FieldIsEqual.Regexp)));
            Assert.Empty(Find(Leaf("devicename", "db", FieldIsEqual.Regexp)));
        }

        [Fact]
        public void Searches_with_lists_of_values_that_must_or_must_not_match()
        {
            var repository = AlertRepository.Instance;
            // Types 10, 11 and 12 with repeatevery 0, 1 and 2; the tag sits in emailaddres.
            var alerts = new[] { 10, 11, 12 }.Select(type => new alerts { alerttypeid = type, repeatevery = type - 10, emailaddres = tag }).ToList();
            repository.BulkInsert(alerts);
            IEnumerable<int> Types(IEnumerable<alerts> found) => found.Where(a => a.emailaddres == tag).Select(a => a.alerttypeid).OrderBy(t => t);

            // A list value matches any of its values, and together with the tag this gives types
            // 10 and 12.
            Assert.Equal(new[] { 10, 12 }, Types(repository.SearchMultipleMust(new BaseSearchModel
            {
                Fields = new Dictionary<string, object> { ["emailaddres"] = tag, ["alerttypeid"] = new List<int> { 10, 12 } }
            })));
            Assert.Equal(new[] { 11 }, Types(repository.SearchMultipleMustNot(new BaseSearchModel
            {
                Fields = new Dictionary<string, object> { ["alerttypeid"] = new List<int> { 10, 12 } }
            })));
            // A document matching any listed field is left out: type 10 by its type and type 12 by
            // repeatevery 2.
            Assert.Equal(new[] { 11 }, Types(repository.SearchMultipleMustNot(new BaseSearchModel
            {
                Fields = new Dictionary<string, object> { ["alerttypeid"] = new List<int> { 10 }, ["repeatevery"] = 2 }
            })));
        }

        [Fact]
        public void Sorts_ascending_and_descending()
        {
            // Inserted out of order, so only sorting by createdate (days 0, 1, 2 for a, b, c)
            // gives the expected order.
            Saved(Device("b", "linux", 1), Device("c", "linux", 2), Device("a", "linux", 0));
            IEnumerable<string> Sorted(string key) => DevicesRepository.Instance
                .SortSearch(new SortSearchModel { Fields = new Dictionary<string, object> { ["hostname"] = tag }, SortField = "createdate", SortKey = key })
                .Select(d => d.devicename);

            Assert.Equal(new[] { "a", "b", "c" }, Sorted("asc"));
            Assert.Equal(new[] { "c", "b", "a" }, Sorted("desc"));
            // AllDesc gets only the sort field, so the tag filter is applied afterwards.
            Assert.Equal(new[] { "c", "b", "a" }, DevicesRepository.Instance.AllDesc(new SortSearchModel { SortField = "createdate" }).Where(d => d.hostname == tag).Select(d => d.devicename));
        }
    }
}
