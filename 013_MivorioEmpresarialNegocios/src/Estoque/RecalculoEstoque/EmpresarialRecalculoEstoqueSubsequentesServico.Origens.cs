/*
 * For each kind of stock-moving document, builds a query that joins the document's items to their
 * header and to the material. Every item becomes a RegistroOrigem tagged with its origin, the
 * header's company, branch and code, the date that counts as its kardex date, the material's
 * lot-control flag and the item id. Every Carregar method hands its query to FiltrarAsync, which
 * adds the date, branch and material filters and runs it asynchronously through LinqToDB. The
 * private mapped classes at the end supply the header and item columns these reads need; every
 * table is read through _repositorio.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Fracionamento;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Requisicao;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
using Mivorio.Empresarial.Utilitarios.Enums.Estoque;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MaterialConsumo = Mivorio.Empresarial.BD.Tabelas.Materiais.MaterialConsumo;
using OrdemProducaoProdutoProduzido = Mivorio.Empresarial.BD.Tabelas.Materiais.OrdemProducaoProdutoProduzido;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    /// <summary>
    /// The stock movements of each origin from the start date on, read from the same documents and
    /// under the same conditions as EstoqueRepositorio's recalculation queries (finished documents,
    /// CD_STATUS 2; no service materials where those queries leave them out).
    /// </summary>
    public partial class EmpresarialRecalculoEstoqueSubsequentesServico
    {
        /// <summary>
        /// Some headers keep their status as an enum and cast it to int before comparing with this
        /// value; others keep it as a plain int.
        /// </summary>
        private const int StatusFinalizado = 2;

        /// <summary>
        /// Entry invoices use the header's DT_HORA_LCTO as the kardex date, so a finished header
        /// without it is dropped. Because the joins are inner, an item whose material row is
        /// missing is dropped as well. Service materials are not excluded here.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarNfEntradaAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from i in _repositorio.BuscarTodosRegistros<NfEntradaItemOrigem>()
                           join n in _repositorio.BuscarTodosRegistros<NfEntradaOrigem>() on i.CodigoEntrada equals n.CodigoEntrada
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where n.Status == StatusFinalizado && n.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = n.CodigoEmpresa, CodigoFilial = n.CodigoFilial, CodigoLancamento = n.CodigoEntrada, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.NfEntrada, DataKardex = n.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// One method serves several origins. The caller passes the operation to match against the
        /// document type's CodigoOperacao and the origin to stamp on the rows, so the same tables
        /// can feed separate origins, told apart by operation.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarNotasEmitidasAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais, ETipoOperacaoDocumento operacao, EOrigemMovimentoEstoque origem)
        {
            // The join to TipoDocumento is what supplies the operation, so a note whose document
            // type does not exist is left out.
            var consulta = from i in _repositorio.BuscarTodosRegistros<NotaEmitidaItemOrigem>()
                           join n in _repositorio.BuscarTodosRegistros<NotaEmitidaOrigem>() on i.CodigoNota equals n.CodigoNota
                           join t in _repositorio.BuscarTodosRegistros<TipoDocumento>() on n.CodigoTipoDocumento equals t.Codigo
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where n.Status == StatusFinalizado && t.CodigoOperacao == (int)operacao && n.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = n.CodigoEmpresa, CodigoFilial = n.CodigoFilial, CodigoLancamento = n.CodigoNota, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = origem, DataKardex = n.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// The produced products of finished production orders. Service materials are skipped, and
        /// so is any row with zero or negative quantity produced. A null company on the order
        /// becomes 0 in the record.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarOrdemProducaoProdutoProduzidoAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from p in _repositorio.BuscarTodosRegistros<OrdemProducaoProdutoProduzido>()
                           join o in _repositorio.BuscarTodosRegistros<OrdemProducao>() on p.CodigoEntrada equals o.Codigo
                           join m in _repositorio.BuscarTodosRegistros<Material>() on p.CodigoMaterial equals m.Codigo
                           where o.Status == StatusFinalizado && !m.Servico && p.QuantidadeProduzida > 0 && o.DataHoraLancamento != null
                           select new RegistroOrigem { CodigoEmpresa = o.CodigoEmpresa ?? 0, CodigoFilial = o.CodigoFilial, CodigoLancamento = o.Codigo, CodigoMaterial = p.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.OrdemProducaoProdutoProduzido, DataKardex = o.DataHoraLancamento.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = p.Codigo };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Consumption by finished production orders. Unlike the produced side, it has no quantity
        /// filter, so zero-quantity consumptions still come through. A null company again becomes
        /// 0.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarOrdemProducaoConsumoAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from c in _repositorio.BuscarTodosRegistros<MaterialConsumo>()
                           join o in _repositorio.BuscarTodosRegistros<OrdemProducao>() on c.CodigoLancamento equals o.Codigo
                           join m in _repositorio.BuscarTodosRegistros<Material>() on c.CodigoMaterial equals m.Codigo
                           where o.Status == StatusFinalizado && !m.Servico && o.DataHoraLancamento != null
                           select new RegistroOrigem { CodigoEmpresa = o.CodigoEmpresa ?? 0, CodigoFilial = o.CodigoFilial, CodigoLancamento = o.Codigo, CodigoMaterial = c.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.OrdemProducaoConsumo, DataKardex = o.DataHoraLancamento.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = c.Codigo };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// The fractioning inputs here and the outputs in the next method read the same header
        /// under the same conditions. They differ only in the item table and the origin they stamp.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarFracionamentoProducaoEntradaAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from e in _repositorio.BuscarTodosRegistros<FracionamentoProducaoEntrada>()
                           join f in _repositorio.BuscarTodosRegistros<FracionamentoProducao>() on e.CodigoFracionamento equals f.CodigoFracionamento
                           join m in _repositorio.BuscarTodosRegistros<Material>() on e.CodigoMaterial equals m.Codigo
                           where (int)f.CodigoStatus == StatusFinalizado && f.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = f.CodigoEmpresa, CodigoFilial = f.CodigoFilial, CodigoLancamento = f.CodigoFracionamento, CodigoMaterial = e.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.FracionamentoProducaoEntrada, DataKardex = f.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = e.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        private Task<List<RegistroOrigem>> CarregarFracionamentoProducaoSaidaAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from s in _repositorio.BuscarTodosRegistros<FracionamentoProducaoSaida>()
                           join f in _repositorio.BuscarTodosRegistros<FracionamentoProducao>() on s.CodigoFracionamento equals f.CodigoFracionamento
                           join m in _repositorio.BuscarTodosRegistros<Material>() on s.CodigoMaterial equals m.Codigo
                           where (int)f.CodigoStatus == StatusFinalizado && f.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = f.CodigoEmpresa, CodigoFilial = f.CodigoFilial, CodigoLancamento = f.CodigoFracionamento, CodigoMaterial = s.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.FracionamentoProducaoSaida, DataKardex = f.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = s.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Like the issued notes, one method for several origins. The caller's operation is matched
        /// against the requisition's CodigoOperacao, and the caller's origin is stamped on every
        /// row.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarRequisicaoAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais, ETipoOperacaoRequisicao operacao, EOrigemMovimentoEstoque origem)
        {
            var consulta = from i in _repositorio.BuscarTodosRegistros<RequisicaoItem>()
                           join r in _repositorio.BuscarTodosRegistros<Requisicao>() on i.CodigoRequisicao equals r.CodigoRequisicao
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where (int)r.CodigoStatus == StatusFinalizado && r.CodigoOperacao == (int)operacao && r.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = r.CodigoEmpresa, CodigoFilial = r.CodigoFilial, CodigoLancamento = r.CodigoRequisicao, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = origem, DataKardex = r.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// A transfer moves the same items out of one warehouse and into another, so both origins
        /// read the same rows.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarTransferenciaAlmoxarifadoAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais, EOrigemMovimentoEstoque origem)
        {
            // The kardex date here is the header's DT_ATUALIZACAO, not a posting date. Each item
            // id comes from the item's Codigo, not from a CD_ID column.
            var consulta = from i in _repositorio.BuscarTodosRegistros<TransferenciaMaterialAlmoxarifadoItens>()
                           join t in _repositorio.BuscarTodosRegistros<TransferenciaAlmoxarifadoOrigem>() on i.CodigoTransferencia equals t.CodigoTransferencia
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where t.Status == StatusFinalizado && t.DataAtualizacao != null
                           select new RegistroOrigem { CodigoEmpresa = t.CodigoEmpresa, CodigoFilial = t.CodigoFilial, CodigoLancamento = t.CodigoTransferencia, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = origem, DataKardex = t.DataAtualizacao.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.Codigo };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// The goods items of billing notes. Their service lines are read by the next method, from
        /// the same header under the same conditions.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarNotasFaturamentoAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from i in _repositorio.BuscarTodosRegistros<NotaFiscalItens>()
                           join n in _repositorio.BuscarTodosRegistros<NotaFaturamentoOrigem>() on i.CodigoLancamento equals n.CodigoLancamento
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where n.Status == StatusFinalizado && n.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = n.CodigoEmpresa, CodigoFilial = n.CodigoFilial, CodigoLancamento = n.CodigoLancamento, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.NotasFaturamento, DataKardex = n.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.Codigo };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Service lines join to Material on CodigoServico, so each service must exist as a
        /// material row to be read. The service code also fills CodigoMaterial, which FiltrarAsync
        /// then matches against the material list.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarNotasFaturamentoServicosAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from s in _repositorio.BuscarTodosRegistros<NotaFiscalServico>()
                           join n in _repositorio.BuscarTodosRegistros<NotaFaturamentoOrigem>() on s.CodigoLancamento equals n.CodigoLancamento
                           join m in _repositorio.BuscarTodosRegistros<Material>() on s.CodigoServico equals m.Codigo
                           where n.Status == StatusFinalizado && n.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = n.CodigoEmpresa, CodigoFilial = n.CodigoFilial, CodigoLancamento = n.CodigoLancamento, CodigoMaterial = s.CodigoServico, CodigoOrigem = EOrigemMovimentoEstoque.NotasFaturamentoServicos, DataKardex = n.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = s.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Coupons sent by a standalone PDV count once finished; the others already while open
        /// (status 1 or 2). Cancelled items and services never move stock.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarPdvAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            // The kardex date is DT_CUPOM_FISCAL. It is non-nullable in PdvOrigem, so unlike the
            // other reads there is no null check.
            var consulta = from i in _repositorio.BuscarTodosRegistros<LancamentoPdvItens>()
                           join p in _repositorio.BuscarTodosRegistros<PdvOrigem>() on i.CodigoPdv equals p.CodigoPdv
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where !i.Cancelado && !m.Servico
                                 && ((p.CodigoPdvStandalone != null && p.Status == StatusFinalizado)
                                     || (p.CodigoPdvStandalone == null && (p.Status == 1 || p.Status == StatusFinalizado)))
                           select new RegistroOrigem { CodigoEmpresa = p.CodigoEmpresa, CodigoFilial = p.CodigoFilial, CodigoLancamento = p.CodigoPdv, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.Pdv, DataKardex = p.DataCupomFiscal, EstoqueLote = m.ControleEstoqueLote, IdItem = i.Codigo };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Raw materials of finished service orders. OrdemServico's DataAtualizacao is used as the
        /// kardex date as it stands, so the order's last update, not a posting date, decides
        /// whether it falls after dataInicio. Service materials are not excluded.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarOrdemServicoMateriaPrimaAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from i in _repositorio.BuscarTodosRegistros<OrdemServicoMateriaPrimaOrigem>()
                           join o in _repositorio.BuscarTodosRegistros<OrdemServico>() on i.CodigoOrdem equals o.Codigo
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where (int)o.Status == StatusFinalizado
                           select new RegistroOrigem { CodigoEmpresa = o.CodigoEmpresa, CodigoFilial = o.CodigoFilial, CodigoLancamento = o.Codigo, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.OrdemServicoMateriaPrima, DataKardex = o.DataAtualizacao, EstoqueLote = m.ControleEstoqueLote, IdItem = i.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// Stock counts: finished counts that have a posting date, with each counted item as one
        /// record.
        /// </summary>
        private Task<List<RegistroOrigem>> CarregarContagemEstoqueAsync(DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            var consulta = from i in _repositorio.BuscarTodosRegistros<MateriaiContagemEstoqueItem>()
                           join c in _repositorio.BuscarTodosRegistros<MateriaisContagemEstoque>() on i.CodigoLancamento equals c.CodigoLancamento
                           join m in _repositorio.BuscarTodosRegistros<Material>() on i.CodigoMaterial equals m.Codigo
                           where (int)c.CodigoStatus == StatusFinalizado && c.DataHoraLcto != null
                           select new RegistroOrigem { CodigoEmpresa = c.CodigoEmpresa, CodigoFilial = c.CodigoFilial, CodigoLancamento = c.CodigoLancamento, CodigoMaterial = i.CodigoMaterial, CodigoOrigem = EOrigemMovimentoEstoque.ContagemEstoque, DataKardex = c.DataHoraLcto.Value, EstoqueLote = m.ControleEstoqueLote, IdItem = i.CodigoId };
            return FiltrarAsync(consulta, dataInicio, filiais, materiais);
        }

        /// <summary>
        /// From the start date on; an empty branch list means every branch and a null material
        /// list every material.
        /// </summary>
        private static Task<List<RegistroOrigem>> FiltrarAsync(IQueryable<RegistroOrigem> consulta, DateTime dataInicio, List<int> filiais, IReadOnlyList<int> materiais)
        {
            // Inclusive: a record stamped exactly at dataInicio is kept. The test becomes part of
            // the same database query.
            consulta = consulta.Where(r => r.DataKardex >= dataInicio);
            // filiais must not be null, because Any is called on it directly. A non-empty list
            // narrows the query to those branch codes.
            if (filiais.Any()) consulta = consulta.Where(r => filiais.Contains(r.CodigoFilial));
            // An empty but non-null material list matches nothing: materiais = [] gives an empty
            // result, while null gives every material.
            if (materiais != null) consulta = consulta.Where(r => materiais.Contains(r.CodigoMaterial));
            // Nothing is sent to the database until here. The task completes with the materialized
            // list.
            return consulta.ToListAsync();
        }

        // The columns these reads need that the shared table classes do not map.

        [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA")]
        private class NfEntradaOrigem
        {
            /// <summary>
            /// Only the columns the reads use. DT_HORA_LCTO is nullable because the query tests it
            /// for null before taking its value.
            /// </summary>
            [Column("CD_ENTRADA")] public int CodigoEntrada { get; set; }
            [Column("CD_EMPRESA")] public int CodigoEmpresa { get; set; }
            [Column("CD_FILIAL")] public int CodigoFilial { get; set; }
            [Column("CD_STATUS")] public int Status { get; set; }
            [Column("DT_HORA_LCTO")] public DateTime? DataHoraLcto { get; set; }
        }

        /// <summary>
        /// Items link to their header through CD_ENTRADA. CD_ID becomes the record's item id.
        /// </summary>
        [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS")]
        private class NfEntradaItemOrigem
        {
            [Column("CD_ENTRADA")] public int CodigoEntrada { get; set; }
            [Column("CD_ID")] public int CodigoId { get; set; }
            [Column("CD_MATERIAL")] public int CodigoMaterial { get; set; }
        }

        [Table(Name = "TBL_NOTAS_EMITIDAS")]
        private class NotaEmitidaOrigem
        {
            [Column("CD_NOTA")] public int CodigoNota { get; set; }
            [Column("CD_EMPRESA")] public int CodigoEmpresa { get; set; }
            [Column("CD_FILIAL")] public int CodigoFilial { get; set; }
            [Column("CD_STATUS")] public int Status { get; set; }
            /// <summary>
            /// The issued-notes read joins this column to TipoDocumento to learn the document's
            /// operation.
            /// </summary>
            [Column("CD_TIPODOCUMENTO")] public int CodigoTipoDocumento { get; set; }
            [Column("DT_HORA_LCTO")] public DateTime? DataHoraLcto { get; set; }
        }

        [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS")]
        private class NotaEmitidaItemOrigem
        {
            [Column("CD_NOTA")] public int CodigoNota { get; set; }
            [Column("CD_ID")] public int CodigoId { get; set; }
            [Column("CD_MATERIAL")] public int CodigoMaterial { get; set; }
        }

        /// <summary>
        /// CD_STATUS is a plain int here, and the nullable DT_ATUALIZACAO is the kardex date of
        /// transfers.
        /// </summary>
        [Table(Name = "TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS")]
        private class TransferenciaAlmoxarifadoOrigem
        {
            [Column("CD_TRANSFERENCIA")] public int CodigoTransferencia { get; set; }
            [Column("CD_EMPRESA")] public int CodigoEmpresa { get; set; }
            [Column("CD_FILIAL")] public int CodigoFilial { get; set; }
            [Column("CD_STATUS")] public int Status { get; set; }
            [Column("DT_ATUALIZACAO")] public DateTime? DataAtualizacao { get; set; }
        }

        /// <summary>
        /// Shared by both billing-note reads, goods and services, so their conditions stay the
        /// same.
        /// </summary>
        [Table(Name = "TBL_NOTAS_FATURAMENTO")]
        private class NotaFaturamentoOrigem
        {
            [Column("CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
            [Column("CD_EMPRESA")] public int CodigoEmpresa { get; set; }
            [Column("CD_FILIAL")] public int CodigoFilial { get; set; }
            [Column("CD_STATUS")] public int Status { get; set; }
            [Column("DT_HORA_LCTO")] public DateTime? DataHoraLcto { get; set; }
        }

        [Table(Name = "TBL_PDV")]
        private class PdvOrigem
        {
            [Column("CD_PDV")] public int CodigoPdv { get; set; }
            [Column("CD_EMPRESA")] public int CodigoEmpresa { get; set; }
            [Column("CD_FILIAL")] public int CodigoFilial { get; set; }
            [Column("CD_STATUS")] public int Status { get; set; }
            /// <summary>
            /// Non-nullable, unlike the posting dates of the other headers.
            /// </summary>
            [Column("DT_CUPOM_FISCAL")] public DateTime DataCupomFiscal { get; set; }
            /// <summary>
            /// Null marks a coupon not sent by a standalone PDV. Such coupons count in
            /// CarregarPdvAsync at status 1 as well as 2.
            /// </summary>
            [Column("CD_PDV_STANDALONE")] public int? CodigoPdvStandalone { get; set; }
        }

        /// <summary>
        /// Only the item table is mapped here. Its header is the OrdemServico table class, joined
        /// through CD_ORDEM.
        /// </summary>
        [Table(Name = "TBL_ORDEM_SERVICO_MATERIA_PRIMA")]
        private class OrdemServicoMateriaPrimaOrigem
        {
            [Column("CD_ORDEM")] public int CodigoOrdem { get; set; }
            [Column("CD_ID")] public int CodigoId { get; set; }
            [Column("CD_MATERIAL")] public int CodigoMaterial { get; set; }
        }
    }
}
