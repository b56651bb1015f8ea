using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class NotaVendaItensRepositorio : AbstractRepositorio<NotaFiscalItens>, INotaVendaItensRepositorio
    {
        #region Construtores

        public NotaVendaItensRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region "[-- PMC --]"

        private static DadosCalcularValorItem PopularDadosCalcularValorItem(NotaFiscal nota, NotaFiscalItens item, MateriaisDadoAdicionais material)
        {
            return new DadosCalcularValorItem()
            {
                CodigoItem = item.CodigoItem,
                ValorProduto = item.ValorTotal,
                ValorDescontoItem = item.ValorDescontoItem,
                ValorDescontoRateado = item.ValorDesconto,
                ValorFrete = item.ValorFrete,
                ValorSeguro = item.ValorSeguro,
                ValorOutrasDespesas = item.ValorOutras,
                ValorIpi = item.ValorIpi,
                ValorIcmsDesonerado = item.ValorIcmsDesonerado,
                ValorIcmsSubstituicaoTributaria = item.ValorIcmsSt,
                ValorIcmsMonofasicoRetido = material?.ValorIcmsSujeitoRetencao ?? 0,
                ValorFcpSt = item.ValorFcpSt,
                ValorIbsEstadual = item.ValorIbsEstadual ?? 0m,
                ValorIbsMunicipal = item.ValorIbsMunicipal ?? 0,
                ValorCbs = item.ValorCbs ?? 0,
                ValorImpostoSeletivo = item.ValorImpostoSeletivo ?? 0,

                DataEmissao = nota.DataEmissao
            };
        }

        #endregion
    }
}
