using System.Collections.Generic;
using Torvaza.TorvazaSurveyingAndMaping;
using Xunit;

namespace Torvaza.Tests
{
    // Sheet numbers worked out by hand from GB/T 13989: 1:1M row = int(B/4°)+1 as a letter, column =
    // int(L/6°)+31; inside it row = 4°/ΔB - int((B mod 4°)/ΔB), column = int((L mod 6°)/ΔL)+1, three
    // digits each, codes B..I for 1:500k..1:2000.
    public class MapSheetTests
    {
        [Fact] // S9: 114°33′50″E, 39°22′35″N (L mod 6° = 2030″, B mod 4° = 12155″)
        public void 计算全部图幅号_每个比例尺()
        {
            List<string> 图号 = new SimpleSurveyCompute().计算全部图幅号(114.3350, 39.2235);
            string[] 应为 = { "：J-50", "J-50-B-001-001", "J-50-C-001-001", "J-50-D-002-002", "J-50-E-004-003",
                "J-50-F-008-005", "J-50-G-015-010", "J-50-H-030-019", "J-50-I-090-055" };
            Assert.Equal(应为.Length, 图号.Count);
            for (int i = 0; i < 应为.Length; i++) Assert.EndsWith(应为[i], 图号[i]);
            // standardizing keeps all after the first colon, the 1:1M sheet number included
            Assert.EndsWith("：J-50", new SimpleSurveyCompute().图号标准化(图号)[0]);
        }

        [Fact] // the built-in sample 108°18′46″E, 34°50′01″N (L mod 6° = 1126″, B mod 4° = 10201″)
        public void 计算图幅号1_经差纬差不颠倒()
        {
            string[] 行 = new SimpleSurveyCompute().计算图幅号1().Split('\n');
            string[] 应为 = { "百万I-49", "I-49-B-001-001", "I-49-C-002-001", "I-49-D-004-001", "I-49-E-007-002",
                "I-49-F-014-003", "I-49-G-028-006", "I-49-H-056-011" };
            Assert.Equal(应为.Length, 行.Length);
            for (int i = 0; i < 应为.Length; i++) Assert.EndsWith(应为[i], 行[i].TrimEnd('\r'));
        }

        [Fact] // column 50 is 6° zone 20 with central meridian 117°; the field separators are hidden strings ("" here)
        public void 图幅号_带号中央子午线()
        {
            Assert.Equal("20117", new SimpleSurveyCompute().图幅号_带号中央子午线("J-50-E-004-003"));
        }
    }
}
