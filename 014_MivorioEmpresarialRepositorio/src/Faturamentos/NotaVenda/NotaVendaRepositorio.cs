/*
 * Stores and reads sales invoices and their items through the IRepositorioBase given to the
 * constructor. Inserts go through InserirGerador, lookups take a key or a CD_LANCAMENTO condition,
 * and updates go through Alterar. One hand-built UPDATE sets the nature code, description and ICMS
 * rate on a row of a table named by the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using nMivorio.Utils;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.NotaVenda
{
    public class NotaVendaRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public NotaVendaRepositorio(IRepositorioBase respositorioBase)
        {
            _respositorioBase = respositorioBase;
        }

        public int GravarNota(Entities.Faturamento.NotaFiscal.NotaFiscal nota)
        {
            return _respositorioBase.InserirGerador(nota);
        }

        public int GravarItemNota(NotaFiscalItem item)
        {
            return _respositorioBase.InserirGerador(item);
        }

        public Entities.Faturamento.NotaFiscal.NotaFiscalItem ObterNotaVendaItem(int codigoNota)
        {
            return _respositorioBase.BuscarPorQueryGerador<Entities.Faturamento.NotaFiscal.NotaFiscalItem>(codigoNota);
        }

        public IEnumerable<NotaFiscalItem> ObterNotaVendaItens(int codigoLancamento)
        {
            return _respositorioBase.BuscarTodosPorQueryGerador<Entities.Faturamento.NotaFiscal.NotaFiscalItem>(
                string.Format("CD_LANCAMENTO = {0}", codigoLancamento));
        }

        /// <summary>
        /// tabela is inserted as the table name and codigo is matched against CD_ID. Doubling
        /// single quotes keeps a description such as O'X inside one SQL literal, and a null
        /// description becomes an empty literal.
        /// </summary>
        public void AtualizaCmeItemEntregaFutura(string tabela, int codigoCme, string descricaoCme, int codigo,
            decimal valorAlIcms)
        {
            var sb = new StringBuilder();
            sb.AppendLine("UPDATE " + tabela);
            sb.AppendLine("SET CD_CME = " + codigoCme + ",");
            sb.AppendLine("    DS_CME = '" + descricaoCme?.Replace("'", "''") + "',");
            // decimal.ToString uses the current culture, so a comma decimal separator is swapped
            // for a dot: 12,5 under pt-BR becomes 12.5.
            sb.AppendLine("    Al_ICMS = " + valorAlIcms.ToString().Replace(",", "."));
            // Only nature code 61 also sets the delivery flag column to 1; any other code leaves
            // that column unchanged.
            if (codigoCme == 61)
            {
                sb.AppendLine("   , X_SIMPLES_REMESSA_ENTREGA_FUTURA = 1");
            }
            sb.AppendLine("WHERE CD_ID = " + codigo);
            
            _respositorioBase.ExecutarComando(sb.ToString());
        }

        /// <summary>
        /// Lancamento and item position together select one item row of the sales note.
        /// </summary>
        public NotaFiscalItem ObterItemNotaVenda(long codigoLancamento, int codigoItem)
        {
            return _respositorioBase
                .BuscarPorQueryGerador<Entities.Faturamento.NotaFiscal.NotaFiscalItem>(
                    string.Format("CD_LANCAMENTO = {0} AND CD_ITEM = {1}", codigoLancamento, codigoItem));
        }

        public Entities.Faturamento.NotaFiscal.NotaFiscal ObterNotaVenda(int codigoLancamento)
        {
            return _respositorioBase.BuscarPorQueryGerador<Entities.Faturamento.NotaFiscal.NotaFiscal>(codigoLancamento);
        }

        public void AtualizarItemNotaVenda(NotaFiscalItem lancamento)
        {
            _respositorioBase.Alterar(lancamento);
        }

        public void AtualizarNotaVenda(Entities.Faturamento.NotaFiscal.NotaFiscal lancamento)
        {
            _respositorioBase.Alterar(lancamento);
        }
    }
}
