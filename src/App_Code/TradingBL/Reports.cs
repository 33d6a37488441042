/*
 * Builds a per-symbol portfolio report for one client from the SQLite database named by the "FT"
 * connection string. One query merges holdings with today's trades and prices them against current
 * quotes.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;
using FT.GenericBL;

namespace FT.TradingBL
{
    public class Reports
    {
        // One row per symbol held or traded today that has a quote: holdings and today's trades (a sale below 0) added up.
        const string CombinedPortfolioSql = @"
SELECT q.Symbol, q.LastTradedPrice,
    q.LastTradedPrice - q.PreviousClose AS ActualChange,
    ROUND((q.LastTradedPrice - q.PreviousClose) * 100 / q.PreviousClose, 2) AS PercentChange,
    p.Quantity,
    p.Cost / p.Quantity AS AverageBuyPrice,
    p.Quantity * q.LastTradedPrice AS CurrentMarketValue,
    p.Cost AS InvestmentCost,
    p.Quantity * q.LastTradedPrice - p.Cost AS UnrealizedGainLoss,
    (p.Quantity * q.LastTradedPrice - p.Cost) * 100 / p.Cost AS PercentUnrealized,
    p.Held * (q.LastTradedPrice - q.PreviousClose) + (p.Quantity - p.Held) * q.LastTradedPrice - p.TradeCost AS DailyGainLoss
FROM (SELECT Symbol, SUM(Quantity) AS Quantity, SUM(Held) AS Held, SUM(Cost) AS Cost, SUM(TradeCost) AS TradeCost
      FROM (SELECT Symbol, Quantity, Quantity AS Held, Quantity * AveragePrice AS Cost, 0 AS TradeCost
            FROM Holdings WHERE ClientId = @ClientId
            UNION ALL
            SELECT Symbol, Quantity, 0, Quantity * Price, Quantity * Price
            FROM TodaysTrades WHERE ClientId = @ClientId)
      GROUP BY Symbol) p
JOIN Quotes q ON q.Symbol = p.Symbol
WHERE @Symbol IS NULL OR q.Symbol = @Symbol
ORDER BY q.Symbol";

        /// <summary>
        /// Returns every quoted symbol for the user's ClientId, or only the given symbol when
        /// symbol is not null. A symbol with no Quotes row is dropped. DailyGainLoss example: 10
        /// held, previous close 100, last 105, and 5 bought today at 104 gives 10×5 + 5×105 − 520 =
        /// 55.
        /// </summary>
        public static DataTable GetCombinedPortfolio(User user, string symbol)
        {
            DataTable dt = new DataTable();
            // Fill opens the closed connection and closes it again, and the using blocks dispose
            // both objects.
            using (SqliteConnection con = new SqliteConnection(ConfigurationManager.ConnectionStrings["FT"].ConnectionString))
            using (SqliteDataAdapter da = new SqliteDataAdapter(CombinedPortfolioSql, con))
            {
                da.SelectCommand.Parameters.AddWithValue("@ClientId", user.ClientId);
                // Null becomes DBNull.Value so the query's "@Symbol IS NULL" test matches and all
                // symbols come back.
                da.SelectCommand.Parameters.AddWithValue("@Symbol", (object)symbol ?? DBNull.Value);
                da.Fill(dt);
            }
            return dt;
        }
    }
}
