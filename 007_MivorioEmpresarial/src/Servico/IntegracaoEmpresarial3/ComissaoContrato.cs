/*
 * Looks up the contract id linked to one billing lancamento code in TBL_NOTAS_FATURAMENTO and can
 * load the matching contract model through a RepositorioBase. The constructor stores the code and
 * builds the repository before anything else, so every later query uses the connection chosen at
 * construction.
 */
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades.IntegracaoEmpresarial3;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.IntegracaoEmpresarial3
{
    public class ComissaoContrato
    {
        private ContratoServicoComissaoVendedorModel _contrato;
        private RepositorioBase _repositorio;
        private int _codigoLancamento;
        private int _numeroParcela = 1;
        public ComissaoContrato(int codigoLancamento, string conexaoBanco = "")
        {
            _codigoLancamento = codigoLancamento;
            IniciarRepositorio(conexaoBanco);
        }

        private void BuscarContrato()
        {
            // Runs the id query first and then fetches the contract by that id; ISNULL in the
            // query turns a NULL contract column into 0, so the id passed here can be 0.
            _contrato = _repositorio.Buscar<ContratoServicoComissaoVendedorModel>(BuscarIdContrato());
        }

        /// <summary>
        /// Queries through the repository built from the connection passed
        /// to the constructor. The lancamento code is an int, so formatting it into the SQL yields
        /// only digits.
        /// </summary>
        public int BuscarIdContrato()
        {
            RepositorioBase _repos = _repositorio;
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ISNULL(CD_CONTRATO_EMPRESARIAL_3,0) as Codigo  ");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", _codigoLancamento));

            return _repos.BuscarPorQuery<int>(sql.ToString());
        }

        private void IniciarRepositorio(string conexaoBanco)
        {
            // An empty string selects the repository's parameterless constructor; any other value,
            // including whitespace, is passed on as the connection.
            _repositorio = conexaoBanco != "" ? new RepositorioBase(conexaoBanco) : new RepositorioBase();
        }

        public void GerarComissaoParcela()
        {
        }

        
    }
}
