// Stand-in for the IQ server (a Tuxedo server in front of an Oracle database): MariaDB in Oracle mode.
// Service X_inq selects from table tX (a value given matches the start of its column; from_/to_ bound a
// range), X_ins inserts the packet's rows, X_upd and X_del update and delete them by the table's primary
// key; sm_acdynsql runs the SQL text the packet carries in code_class.
// Where it connects is the setting IQ_DB (a connection string), by default this machine's database iq.
using System;
using System.Collections.Generic;
using System.Linq;
using MySqlConnector;

namespace EI
{
    /// <summary>
    /// Call opens a new connection for each service call and switches it to Oracle mode. It then
    /// takes the table from the text before the last underscore of the service name and the
    /// operation from the text after it. Run reads the table's columns and primary key from
    /// information_schema, matches the packet's column names to them without regard to case, and
    /// drops names the table lacks. Inserts, updates and deletes for all packet rows run in one
    /// transaction. Select copies every result row into the answer, with database nulls as empty
    /// strings. Caught errors set sqlcode and msg, and flag always repeats sqlcode.
    /// </summary>
    static class Server
    {
        static string ConnectionString =>
            Environment.GetEnvironmentVariable("IQ_DB") ?? "Server=localhost;User ID=iq;Password=iq;Database=iq";

        public static EIInfo Call(string service, EIInfo input)
        {
            var output = new EIInfo();
            try
            {
                using (var connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    new MySqlCommand("set sql_mode=ORACLE", connection).ExecuteNonQuery();
                    int cut = service.LastIndexOf('_');
                    if (service == "sm_acdynsql")
                        Select(new MySqlCommand(input.GetColVal(1, "code_class"), connection), output);
                    else
                        Run(connection, "t" + service.Substring(0, cut), service.Substring(cut + 1), input, output);
                }
            }
            catch (MySqlException e)
            {
                output.sys_info.sqlcode = e.ErrorCode == MySqlErrorCode.DuplicateKeyEntry ? -1 : -2;
                output.sys_info.msg = e.Message;
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
            {
                output.sys_info.sqlcode = -2;
                output.sys_info.msg = e.Message;
            }
            output.sys_info.flag = output.sys_info.sqlcode;
            return output;
        }

        static void Run(MySqlConnection connection, string table, string operation, EIInfo input, EIInfo output)
        {
            List<string> columns = List(connection, "select column_name from information_schema.columns where table_schema = database() and table_name = @t order by ordinal_position", table);
            List<string> key = List(connection, "select column_name from information_schema.statistics where table_schema = database() and table_name = @t and index_name = 'PRIMARY' order by seq_in_index", table);
            if (columns.Count == 0) throw new ArgumentException("no table " + table);
            string[] given = input.blk_info[0].Names.Values.ToArray();
            string Column(string name) => columns.FirstOrDefault(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
            if (operation == "inq")
            {
                var command = new MySqlCommand { Connection = connection };
                var where = new List<string>();
                foreach (string name in given)
                {
                    string value = input.GetColVal(1, name).Trim();
                    string bound = name.StartsWith("from_", StringComparison.OrdinalIgnoreCase) ? ">=" : name.StartsWith("to_", StringComparison.OrdinalIgnoreCase) ? "<=" : "like";
                    string column = Column(bound == "like" ? name : name.Substring(name.IndexOf('_') + 1));
                    if (column == null || value == "") continue;
                    where.Add(column + " " + bound + " @p" + where.Count + (bound == "like" ? " || '%'" : ""));
                    command.Parameters.AddWithValue("@p" + (where.Count - 1), value);
                }
                command.CommandText = "select " + string.Join(", ", columns) + " from " + table
                    + (where.Count > 0 ? " where " + string.Join(" and ", where) : "") + (key.Count > 0 ? " order by " + string.Join(", ", key) : "");
                Select(command, output);
                return;
            }
            if (operation != "ins" && operation != "upd" && operation != "del") throw new ArgumentException("no service " + operation);
            string[] sent = given.Select(Column).Where(c => c != null).ToArray();
            string[] values = operation == "ins" ? sent : sent.Except(key).ToArray();
            string sql = operation == "ins" ? "insert into " + table + " (" + string.Join(", ", sent) + ") values (" + string.Join(", ", sent.Select(c => "@" + c)) + ")"
                : (operation == "upd" ? "update " + table + " set " + string.Join(", ", values.Select(c => c + " = @" + c)) : "delete from " + table)
                  + " where " + string.Join(" and ", key.Select(c => c + " = @" + c));
            using (MySqlTransaction transaction = connection.BeginTransaction())
            {
                for (int row = 1; row <= input.blk_info[0].Row; row++)
                {
                    var command = new MySqlCommand(sql, connection, transaction);
                    foreach (string column in sent.Union(operation == "ins" ? new string[0] : key))
                        command.Parameters.AddWithValue("@" + column, (object)input[row - 1, column] ?? DBNull.Value);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        static void Select(MySqlCommand command, EIInfo output)
        {
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                for (int c = 0; c < reader.FieldCount; c++) output.SetColName(c + 1, reader.GetName(c));
                for (int row = 1; reader.Read(); row++)
                    for (int c = 0; c < reader.FieldCount; c++)
                        output.SetColVal(row, c + 1, reader.IsDBNull(c) ? "" : Convert.ToString(reader.GetValue(c)));
            }
        }

        static List<string> List(MySqlConnection connection, string sql, string table)
        {
            var command = new MySqlCommand(sql, connection);
            command.Parameters.AddWithValue("@t", table);
            var names = new List<string>();
            using (MySqlDataReader reader = command.ExecuteReader())
                while (reader.Read()) names.Add(reader.GetString(0));
            return names;
        }
    }
}
