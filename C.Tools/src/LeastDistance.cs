/*
 * Computes the Levenshtein edit distance between two strings: a dynamic-programming table counts
 * the fewest single-character insertions, deletions or substitutions that turn each prefix of
 * source into each prefix of target.
 */
using System;
using System.Linq;

// 算法求两个字符串的相似度 
namespace C.Tools
{
    public class LeastDistance
    {
        public LeastDistance()
        {

        }
        //计算字符串的距离
        //source -- 源字符串   target -- 目标字符串
        public static int Ldistance(string source, string target)
        {
            // A null argument throws NullReferenceException here.
            int n = source.Length;
            int m = target.Length;

            if (n == 0)
                return m;  //如果source为空串，则其距离为target的长度
            if (m == 0)
                return n;  //同理

            int k = Math.Max(n, m);
            // The square size lets one loop seed row 0 and column 0; cells beyond n or m are never
            // read.
            int[,] d = new int[k + 1, k + 1];

            int i;
            //初值设置
            for (i = 0; i <= k; i++)
            {
                d[0, i] = i;  //假设极限情况，空串
                d[i, 0] = i;  //假设极限情况，空串
            }

            //以source为行 ，以target为列的表格中，从1行1列的位置（即d[1,1]），得到每个位置的值
            //采用的是动态规划的思想：每个位置的计算依靠前面已算出的数据
            //两个字符不相等时，取3个相邻位置的值加1后最小的一个
            for (int x = 1; x <= m; x++)
            {
                for (int j = 1; j <= n; j++)
                {
                    int cost; //当前比较的最小值
                    // For source "ab" and target "b": d[1,1] = min(2,2,1) = 1, then 'b' matches,
                    // so d[2,1] = d[1,0] = 1.
                    if (source[j - 1] == target[x - 1])
                        cost = d[j - 1, x - 1];    //如果比较的两个字符相等，值为左上角的值
                    else
                    {
                        int distance1 = d[j - 1, x] + 1; //左边
                        int distance2 = d[j, x - 1] + 1;  //上边
                        int distance3 = d[j - 1, x - 1] + 1;  //左上角
                        cost = Math.Min(distance1, Math.Min(distance2, distance3)); //取最小距离
                    }
                    d[j, x] = cost;  //每一格中记录其最小距离（最小距离会一层一层往右下角积累）
                }
            }

            // The bottom-right cell covers both full strings.
            return d[n, m];
        }
    }
}
