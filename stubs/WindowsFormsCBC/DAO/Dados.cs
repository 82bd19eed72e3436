// Replacement of WindowsFormsCBC.DAO.Dados (the library cannot be had): the CBC's configuration
// read from the back-office database (tables in stubs/WindowsFormsCBC/nqg.sql).
using System.Collections.Generic;
using Npgsql;
using WindowsFormsCBC.To;

namespace WindowsFormsCBC.DAO
{
    public static class Dados
    {
        public static void Configuracao_Automacao()
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT ip_cbc, porta_serial FROM configuracao_automacao LIMIT 1", ConexaoNqgSql.conexao))
            using (NpgsqlDataReader leitor = cmd.ExecuteReader())
            {
                if (leitor.Read())
                {
                    CompanyTec.IpCBC = leitor.IsDBNull(0) ? null : leitor.GetString(0);
                    Controller.porta = leitor.IsDBNull(1) ? null : leitor.GetString(1);
                }
            }
        }

        public static void Configuracao_Atual()
        {
            List<Bico> bicos = new List<Bico>();
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT hex, bico, bomba, produto FROM bico ORDER BY hex", ConexaoNqgSql.conexao))
            using (NpgsqlDataReader leitor = cmd.ExecuteReader())
            {
                while (leitor.Read())
                    bicos.Add(new Bico { hex = leitor.GetString(0), bico = leitor.GetString(1), bomba = leitor.GetString(2), produto = leitor.GetString(3) });
            }
            Controller.bicos = bicos;
        }
    }
}
