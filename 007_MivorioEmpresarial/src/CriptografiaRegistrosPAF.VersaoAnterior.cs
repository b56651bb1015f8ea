/*
 * Stores a hash from Criptografia.GerarCodigoMD5 in DS_MD5_INTEGRIDADE for each row of a table, or
 * compares rows against that stored hash. The constructor opens a dynamic, pessimistically locked
 * recordset at once; CriptografarDados adds the column if absent, reopens, then hashes and updates
 * row by row. The static VerificarAlteracoesTabela opens its own read-only recordset and returns a
 * chosen column's value for rows that fail the comparison.
 */
using Mivorio.Empresarial.Servico;
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial
{
    public class CriptografiaRegistrosPAF
    {
        private string _nomeTabelaDados;
        private string _filtroPesquisa;
        private string _sqlPesquisa;

        private ADODB.Recordset _tabelaDados = new ADODB.Recordset();
        private ADODB.Connection _conexao = new ADODB.Connection();

        private string _nomeCampoMD5 = "DS_MD5_INTEGRIDADE";

        /// <summary>
        /// The query runs during construction, so a bad table name, filter or SQL throws here; a
        /// non-empty sqlPesquisa replaces the built query.
        /// </summary>
        public CriptografiaRegistrosPAF(string nomeTabelaDados, string filtroPesquisa, ref ADODB.Connection conexaoBanco , string sqlPesquisa = "")
        {
            _nomeTabelaDados = nomeTabelaDados;
            _filtroPesquisa = filtroPesquisa;
            _conexao = conexaoBanco;
            _sqlPesquisa = sqlPesquisa;
            PesquisarDados();
        }

        private bool VerificarEstruturaTabela()
        {
            // Returns false after adding the column, telling the caller that the open recordset
            // lacks it and must be reopened.
            if (_tabelaDados.Fields.Cast<ADODB.Field>().Where(campoValidar => campoValidar.Name == _nomeCampoMD5).Count() == 0) 
            {
                CriarCampoMD5();
                return false;
            }

            return true;
        }

        private void CriarCampoMD5()
        {
            using (RepositorioBase repositorio = new RepositorioBase())
            {
                repositorio.Query(string.Format("ALTER TABLE {0} ADD {1} VARCHAR(50)", _nomeTabelaDados, _nomeCampoMD5));
            }
        }

        private void PesquisarDados()
        {
            // Example: table VENDAS with filter "ID > 10" gives "SELECT * FROM VENDAS WHERE ID >
            // 10".
            string sql = _sqlPesquisa == "" ? string.Format("SELECT * FROM {0} WHERE {1}", _nomeTabelaDados, _filtroPesquisa) : _sqlPesquisa; 
            _tabelaDados.Open(sql, _conexao, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockPessimistic);
        }

        public void CriptografarDados()
        {
            // The recordset was opened before the column existed, so it is closed and queried
            // again to make the new field appear in Fields.
            if (!VerificarEstruturaTabela())
            {
                _tabelaDados.Close();
                PesquisarDados();
            }

            while (!_tabelaDados.EOF)
            {
                // Joins the text of every other column in column order with no separator, e.g.
                // values 12 and "ab" give "12ab".
                string valoresCriptografar = string.Join("", _tabelaDados.Fields.Cast<ADODB.Field>().Where(campoValidar => campoValidar.Name != _nomeCampoMD5).Select(campoValidar => campoValidar.Value.ToString()).ToList());
                _tabelaDados.Fields[_nomeCampoMD5].Value = Criptografia.GerarCodigoMD5(valoresCriptografar, "CHAVE_INTEGRIDADE_PLACEHOLDER");
                // Update stores the new hash for the current row before MoveNext leaves it.
                _tabelaDados.Update();
                _tabelaDados.MoveNext();
            }
        }

        public static List<tipo> VerificarAlteracoesTabela<tipo>(string nomeCampoRetorno, string sqlPesquisa, ref ADODB.Connection conexaoBanco, string nomeCampoMD5 = "DS_MD5_INTEGRIDADE")
        {
            List<tipo> campos = new List<tipo>();
            ADODB.Recordset tabela = new ADODB.Recordset();
            try
            {
                tabela.Open(sqlPesquisa, conexaoBanco, ADODB.CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockReadOnly);
                // True when no column has the MD5 name; then the comparison below is skipped and
                // every row is collected.
                bool nomeCampoMD5Existe = tabela.Fields.Cast<ADODB.Field>().Where(campoValidar => campoValidar.Name == nomeCampoMD5).Count() <= 0;
                while (!tabela.EOF)
                {
                    string valoresCriptografar = string.Join("", tabela.Fields.Cast<ADODB.Field>().Where(campoValidar => campoValidar.Name != nomeCampoMD5).Select(campoValidar => campoValidar.Value.ToString()).ToList());
                    if (!nomeCampoMD5Existe && Criptografia.GerarCodigoMD5(valoresCriptografar, "CHAVE_INTEGRIDADE_PLACEHOLDER").ToString() == tabela.Fields[nomeCampoMD5].Value.ToString()) { tabela.MoveNext(); valoresCriptografar = string.Empty; continue; }
                    // The dynamic cast converts the value to tipo at run time and throws if no
                    // such conversion exists.
                    campos.Add((dynamic)tabela.Fields[nomeCampoRetorno].Value);
                    tabela.MoveNext();
                    valoresCriptografar = string.Empty;
                }
            }
            catch(System.Exception excecao)
            {
                throw excecao;
            }
             
            return campos;
        }
    }
}
