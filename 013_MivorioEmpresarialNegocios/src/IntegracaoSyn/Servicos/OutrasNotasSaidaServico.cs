/*
 * Selects the other notes of the filter's company and branch issued in the window whose document
 * type has the saida operation, for the base class to post to outras-notas-saida. Apart from that
 * operation and the resource, it matches the entrada service line for line.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.IntegracaoSyn.Servicos
{
    /// <summary>
    /// Sends the other notes (TBL_NOTAS_EMITIDAS) issued in the window whose document type is an operation of saida (TBL_TIPO_DOCUMENTOS.CD_OPERACAO).
    /// </summary>
    public class OutrasNotasSaidaServico : IntegracaoSynServicoBase
    {
        /// <summary>
        /// The identificador half of the tuple is not used; tabela keys the send log.
        /// </summary>
        public OutrasNotasSaidaServico(BancoContexto contexto, DadosErp dadosErp, int codigoFilial, (string identificador, string tabela) identificadorTabela)
            : base(contexto, dadosErp, codigoFilial, identificadorTabela.tabela)
        {
        }

        protected override string Recurso => "outras-notas-saida";

        protected override IEnumerable<RegistroSyn> BuscarRegistros(FiltrosIntegracao filtros)
        {
            // The join keeps only notes whose type exists; DataEmissao must be at or after
            // DataEmissaoInicial and strictly before DataEmissaoFinal.
            return (from n in _contexto.OutrasNotas
                    join t in _contexto.TiposDocumento on n.CodigoTipoDocumento equals t.Codigo
                    where n.CodigoEmpresa == filtros.CodigoEmpresa && n.CodigoFilial == filtros.CodigoFilial
                          && n.DataEmissao >= filtros.DataEmissaoInicial && n.DataEmissao < filtros.DataEmissaoFinal
                          && t.CodigoOperacao == (int)ETipoOperacaoDocumento.Saida
                    select n)
                .ToList()
                .Select(x => new RegistroSyn { Codigo = x.Codigo, NumeroDocumento = x.NumeroDocumento, Serie = x.CodigoSerieNota, Dados = x });
        }
    }
}
