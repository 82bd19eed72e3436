// Replacement of WindowsFormsCBC.DAO.ConexaoNqgSql (the library cannot be had): the connection
// to the back-office PostgreSQL database named NqgSql in the program's App.config.
using System;
using System.Configuration;
using Npgsql;

namespace WindowsFormsCBC.DAO
{
    public static class ConexaoNqgSql
    {
        internal static NpgsqlConnection conexao;

        public static void CriarConexao()
        {
            conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["NqgSql"].ConnectionString);
        }

        public static bool Ativa_Testar_Conexao()
        {
            try
            {
                conexao.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
