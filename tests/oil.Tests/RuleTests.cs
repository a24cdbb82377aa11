/*
 * Checks the DataUtil and DataAccess helpers directly, pinning the parsing, rounding, Id and
 * serialization rules that Program depends on.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace oil.Tests
{
    public class RuleTests
    {
        [Fact]
        public void IsNumericAndIsIntAcceptAndRefuse()
        {
            // A leading sign is allowed. A second dot, letters, an empty string or a lone dot are
            // refused.
            Assert.True(DataUtil.IsNumeric("-7.5"));
            Assert.False(DataUtil.IsNumeric("1.2.3"));
            Assert.False(DataUtil.IsNumeric("abc"));
            Assert.False(DataUtil.IsNumeric(""));
            Assert.False(DataUtil.IsNumeric("."));
            // IsInt accepts a plus sign but rejects a fraction and a bare sign.
            Assert.True(DataUtil.IsInt("+12"));
            Assert.False(DataUtil.IsInt("1.5"));
            Assert.False(DataUtil.IsInt("-"));
        }

        [Fact]
        public void GetRoundRoundsHalfAwayFromZero()
        {
            // Both values round away from zero: 1.25 becomes 1.3 and -1.26 becomes -1.3.
            Assert.Equal(1.3, DataUtil.GetRound(1.25, 1));
            Assert.Equal(-1.3, DataUtil.GetRound(-1.26, 1));
        }

        [Fact]
        public void GetLargerIdFollowsNewestRecord()
        {
            DataModel newest = new DataModel();
            newest.Id = 5;
            DataModel older = new DataModel();
            older.Id = 3;

            Assert.Equal(1, DataUtil.GetLargerId(null));
            // Null gives 1. With newest-first order, a front Id of 5 gives 6.
            Assert.Equal(6, DataUtil.GetLargerId(new List<DataModel> { newest, older }));
        }

        [Fact]
        public void BetweenDaysIgnoresOrder()
        {
            // Days are counted as an absolute difference, so swapping the arguments still gives
            // 30.
            Assert.Equal(30, DataUtil.BetweenDays("2026-01-01", "2026-01-31"));
            Assert.Equal(30, DataUtil.BetweenDays("2026-01-31", "2026-01-01"));
        }

        [Fact]
        public void DeserializeReturnsNullOnlyForMissingFile()
        {
            string path = Path.GetTempFileName();
            File.Delete(path);
            // The temp file was deleted, so Deserialize sees a missing file and returns null.
            Assert.Null(DataUtil.Deserialize(path));

            DataUtil.Serialize(path, new Dictionary<string, int> { { "a", 1 } });
            Assert.True(new FileInfo(path).Length > 0);
            // A non-empty file that holds a dictionary throws instead of returning null.
            Assert.Throws<SerializationException>(() => DataUtil.Deserialize(path));
            File.Delete(path);
            // The deleted file's path is not a folder, so Serialize fails with
            // DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => DataUtil.Serialize(Path.Combine(path, "oil.db"), new List<DataModel>()));
        }

        [Fact]
        public void GetDataModelByIdFindsRecordOrReturnsEmpty()
        {
            DataModel model = new DataModel();
            model.Id = 2;
            List<DataModel> list = new List<DataModel> { model };

            Assert.Same(model, DataAccess.GetDataModelById(2, list));
            // An unknown Id returns a record with Id 0, not null.
            Assert.Equal(0, DataAccess.GetDataModelById(7, list).Id);
        }
    }
}
