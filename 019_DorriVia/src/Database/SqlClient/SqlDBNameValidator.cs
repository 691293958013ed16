/*
 * Validates a proposed SQL Server database name and throws SqlInvalidDBNameException at the first
 * rule it breaks, so callers get one error kind per call. Validate runs cheap emptiness and length
 * checks before character checks, and checks reserved keywords last and only when the caller asks.
 * MaximumNameLength is shared with other code, which uses it to trim generated names so that they
 * still pass. Nothing is kept between calls; the keyword set is fixed once at type load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Resources;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Checks a proposed SQL Server database name against the naming rules the product accepts:
    /// a letter first, then only letters, digits and underscores, at most 123 characters, and
    /// (when asked) no reserved Transact-SQL keyword.
    /// </summary>
    internal static class SqlDBNameValidator
    {
        /// <summary>The longest database name accepted (SQL Server keeps 5 of its 128 for file names).</summary>
        internal const int MaximumNameLength = 123;

        /// <summary>
        /// Matches whole names only and ignores case, so "select" and "Select" are rejected while
        /// "SELECTS" passes.
        /// </summary>
        private static readonly HashSet<string> ReservedKeywords = new HashSet<string>(new[]
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "AUTHORIZATION", "BACKUP", "BEGIN", "BETWEEN",
            "BREAK", "BROWSE", "BULK", "BY", "CASCADE", "CASE", "CHECK", "CHECKPOINT", "CLOSE", "CLUSTERED",
            "COALESCE", "COLLATE", "COLUMN", "COMMIT", "COMPUTE", "CONSTRAINT", "CONTAINS", "CONTAINSTABLE",
            "CONTINUE", "CONVERT", "CREATE", "CROSS", "CURRENT", "CURRENT_DATE", "CURRENT_TIME",
            "CURRENT_TIMESTAMP", "CURRENT_USER", "CURSOR", "DATABASE", "DBCC", "DEALLOCATE", "DECLARE",
            "DEFAULT", "DELETE", "DENY", "DESC", "DISK", "DISTINCT", "DISTRIBUTED", "DOUBLE", "DROP", "DUMP",
            "ELSE", "END", "ERRLVL", "ESCAPE", "EXCEPT", "EXEC", "EXECUTE", "EXISTS", "EXIT", "EXTERNAL",
            "FETCH", "FILE", "FILLFACTOR", "FOR", "FOREIGN", "FREETEXT", "FREETEXTTABLE", "FROM", "FULL",
            "FUNCTION", "GOTO", "GRANT", "GROUP", "HAVING", "HOLDLOCK", "IDENTITY", "IDENTITY_INSERT",
            "IDENTITYCOL", "IF", "IN", "INDEX", "INNER", "INSERT", "INTERSECT", "INTO", "IS", "JOIN", "KEY",
            "KILL", "LEFT", "LIKE", "LINENO", "LOAD", "MERGE", "NATIONAL", "NOCHECK", "NONCLUSTERED", "NOT",
            "NULL", "NULLIF", "OF", "OFF", "OFFSETS", "ON", "OPEN", "OPENDATASOURCE", "OPENQUERY",
            "OPENROWSET", "OPENXML", "OPTION", "OR", "ORDER", "OUTER", "OVER", "PERCENT", "PIVOT", "PLAN",
            "PRECISION", "PRIMARY", "PRINT", "PROC", "PROCEDURE", "PUBLIC", "RAISERROR", "READ", "READTEXT",
            "RECONFIGURE", "REFERENCES", "REPLICATION", "RESTORE", "RESTRICT", "RETURN", "REVERT", "REVOKE",
            "RIGHT", "ROLLBACK", "ROWCOUNT", "ROWGUIDCOL", "RULE", "SAVE", "SCHEMA", "SECURITYAUDIT",
            "SELECT", "SEMANTICKEYPHRASETABLE", "SEMANTICSIMILARITYDETAILSTABLE", "SEMANTICSIMILARITYTABLE",
            "SESSION_USER", "SET", "SETUSER", "SHUTDOWN", "SOME", "STATISTICS", "SYSTEM_USER", "TABLE",
            "TABLESAMPLE", "TEXTSIZE", "THEN", "TO", "TOP", "TRAN", "TRANSACTION", "TRIGGER", "TRUNCATE",
            "TRY_CONVERT", "TSEQUAL", "UNION", "UNIQUE", "UNPIVOT", "UPDATE", "UPDATETEXT", "USE", "USER",
            "VALUES", "VARYING", "VIEW", "WAITFOR", "WHEN", "WHERE", "WHILE", "WITH", "WITHIN GROUP",
            "WRITETEXT"
        }, StringComparer.OrdinalIgnoreCase);

        /// <exception cref="SqlInvalidDBNameException">The name breaks a rule; <see cref="SqlInvalidDBNameException.Error"/> tells which.</exception>
        internal static void Validate(string name, bool checkReservedKeywords)
        {
            // Null is checked first so that the later checks can read name[0] and the characters
            // without a null check.
            if (string.IsNullOrEmpty(name))
                throw new SqlInvalidDBNameException(SqlDBNameError.NameNullOrEmpty, Strings.DBNameValidatorDatabaseBlankMsg);
            // Only an all-blank name reaches this branch, such as "   ", so it gets its own
            // message rather than the embedded whitespace one.
            if (string.IsNullOrWhiteSpace(name))
                throw new SqlInvalidDBNameException(SqlDBNameError.NameNullOrEmpty, Strings.DBNameValidatorAllWhiteSpaceMsg);
            // Length is checked before the characters, so a 124-character name is reported as too
            // long even if it also has bad characters.
            if (name.Length > MaximumNameLength)
                throw new SqlInvalidDBNameException(SqlDBNameError.NameTooLong, Strings.DBNameValidatorDatabaseTooLongMsg);
            // Any whitespace counts, leading or trailing too: " Db" fails here, because nothing
            // trims the name.
            if (name.Any(char.IsWhiteSpace))
                throw new SqlInvalidDBNameException(SqlDBNameError.EmbeddedWhiteSpace, Strings.DBNameValidatorEmbeddedWhiteSpaceMsg);
            // char.IsLetter is Unicode-aware, so a name starting with "é" passes, while "1abc" and
            // "_abc" fail here.
            if (!char.IsLetter(name[0]))
                throw new SqlInvalidDBNameException(SqlDBNameError.InvalidCharacters, Strings.DBNameValidatorStartLetterMsg);
            // Letters and digits of any script plus underscore pass; "my-db" fails on the hyphen.
            if (!name.All(c => char.IsLetterOrDigit(c) || c == '_'))
                throw new SqlInvalidDBNameException(SqlDBNameError.InvalidCharacters, Strings.DBNameValidatorInvalidCharactersMsg);
            // Reached only when every shape rule has passed, so a keyword is reported only for an
            // otherwise valid name.
            if (checkReservedKeywords && ReservedKeywords.Contains(name))
                throw new SqlInvalidDBNameException(SqlDBNameError.MatchesSqlKeyword, Strings.DBNameValidatorReservedKeywordsMsg);
        }
    }
}
