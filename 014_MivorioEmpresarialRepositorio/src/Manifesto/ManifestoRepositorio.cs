/*
 * Reads materials and manifest records, with their payments, instalments and location, through the
 * inherited bcd helper, building each SQL filter from the argument. Payment changes are written
 * back through SQL generated from the entity. Payments are keyed by manifest code and instalments
 * by payment code, so lookups go from manifest to payments to instalments.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Mapper;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Entities.Manifesto;

namespace Mivorio.Empresarial.Repositorio.Manifesto
{
    public class ManifestoRepositorio : RepositorioBasico
    {
        #region Construtor

        public ManifestoRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase) { }

        #endregion
        #region Métodos Públicos
        public Material ObterMaterial(string nomeMaterial)
        {
            // Doubling each single quote keeps a name such as O'Neil inside the literal, as
            // DS_MATERIAL = 'O''Neil'; the first match is returned, or null when none.
            return bcd.BuscarTodosPorQueryGerador<Material>($"DS_MATERIAL = '{nomeMaterial?.Replace("'", "''")}'").FirstOrDefault();
        }

        public Mivorio.Empresarial.Entities.Manifesto.Manifesto ObterManifesto(int CodigoManifesto)
        {
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.Manifesto.Manifesto>(CodigoManifesto);
        }

        public List<PagamentoManifesto> ObterPagamentos(int CodigoManifesto)
        {
            return bcd.BuscarTodosPorQueryGerador<PagamentoManifesto>($"CD_MANIFESTO = {CodigoManifesto}").ToList();
        }

        public List<ParcelaManifesto> ObterParcelas(int CodigoPagamento)
        {
            return bcd.BuscarTodosPorQueryGerador<ParcelaManifesto>($"CD_PAGAMENTO = {CodigoPagamento}").ToList();
        }

        public LocalizacaoManifesto ObterLocalizacao(int CodigoManifesto)
        {
            return bcd.BuscarPorQueryGerador<LocalizacaoManifesto>($"CD_MANIFESTO = {CodigoManifesto}");
        }

        public void AtualizarPagamento(PagamentoManifesto pagamento)
        {
            bcd.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControlesIgnorandoPadrao(pagamento, ""));
        }

        #endregion
    }
}
