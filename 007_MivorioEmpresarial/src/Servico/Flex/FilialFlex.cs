/*
 * Reads the flex settings of one branch, joined through the branch to its company, and returns
 * them only when that company is marked as using flex. The filter values go in as Dapper
 * parameters. The result is the first matching row, or null when the branch has no flex row or its
 * company has the flag off.
 */
using Mivorio.Empresarial.Repositorio;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Configuração do flex da filial (TBL_FLEX_FILIAIS); null quando a empresa da filial não utiliza
    /// flex (TBL_EMPRESAS.X_UTILIZA_FLEX), cujo método de utilização vem da empresa.
    /// </summary>
    public class FilialFlex
    {
        private readonly int _codigoFilial;

        public FilialFlex(int codigoFilial)
        {
            _codigoFilial = codigoFilial;
        }

        public Dominio.Entidades.Flex.FilialFlex ObterFilialFlex()
        {
            // The aliases match the properties of the domain FilialFlex, so each column maps by
            // name. The usage method is the only column taken from the company rather than from
            // the branch's flex row.
            var query = new StringBuilder()
                .Append("SELECT FILIAIS_FLEX.CD_FILIAL AS CodigoFilial, ")
                .Append("       FILIAIS_FLEX.CD_FILIAL_FLEX AS CodigoFilialFlex, ")
                .Append("       FILIAIS_FLEX.X_CONSIDERAR_SALDO_RESERVADO AS ConsiderarSaldoReservado, ")
                .Append("       FILIAIS_FLEX.NR_DIA_INICIAL_PERIODO AS DiaInicialPeriodo, ")
                .Append("       FILIAIS_FLEX.NR_DIA_SEMANA_PERIODO AS DiaSemanaPeriodo, ")
                .Append("       FILIAIS_FLEX.NR_METODO_GERACAO_PERIODO AS MetodoGeracaoPeriodo, ")
                .Append("       EMPRESAS.NR_METODO_UTILIZACAO_FLEX AS MetodoUtilizacaoFlex, ")
                .Append("       FILIAIS_FLEX.PR_VARIACAO_GERENTE AS PercentualVariacaoGerente, ")
                .Append("       FILIAIS_FLEX.PR_VARIACAO_VENDEDOR AS PercentualVariacaoVendedor, ")
                .Append("       FILIAIS_FLEX.NR_TIPO_INTERVALO_PERIODO AS TipoIntervaloPeriodo, ")
                .Append("       FILIAIS_FLEX.VL_MAXIMO_NEGATIVO AS ValorMaximoNegativo ")
                .Append("  FROM TBL_FLEX_FILIAIS FILIAIS_FLEX ")
                .Append(" INNER JOIN TBL_EMPRESAS_FILIAIS FILIAIS ON FILIAIS.CD_FILIAL = FILIAIS_FLEX.CD_FILIAL ")
                .Append(" INNER JOIN TBL_EMPRESAS EMPRESAS ON EMPRESAS.CD_EMPRESA = FILIAIS.CD_EMPRESA ")
                .Append(" WHERE FILIAIS_FLEX.CD_FILIAL = @CodigoFilial ")
                .Append("   AND EMPRESAS.X_UTILIZA_FLEX = @UtilizaFlex");

            using (var repositorio = new RepositorioBase())
            {
                // FirstOrDefault keeps only the first row if the joins return several, and gives
                // null when none match.
                return repositorio.BuscarTodosPorQuery<Dominio.Entidades.Flex.FilialFlex>(query.ToString(), new { CodigoFilial = _codigoFilial, UtilizaFlex = true }).FirstOrDefault();
            }
        }
    }
}
