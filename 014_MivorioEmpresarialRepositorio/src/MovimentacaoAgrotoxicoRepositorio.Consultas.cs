/*
 * Builds deferred LINQ queries over the pesticide documents, one per kind of movement, and each
 * shapes its rows into the same ObterMovimentacoesAgrotoxicoIntegracaoLancamento fields so that
 * they can be treated alike. The operation-type and origin flags are read from the filter in
 * memory before the query is built, so they reach the database as constants.
 * ObterMovimentacoesAgrotoxicos then takes such a query and joins it with the material, pesticide,
 * unit, branch, company and city data. One of the two transmission filters is applied last, since
 * both expect the completed type. Nothing runs against Contexto until the final query is
 * enumerated, and a null query passes through every step unchanged.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    /// <summary>
    /// The movement sources of the pesticide export, after the older CIDASC service's SQL: each source
    /// reads the confirmed (status 2) documents of the filter's company and branch whose material is a
    /// pesticide, one row per item.
    /// </summary>
    public partial class MovimentacaoAgrotoxicoRepositorio
    {

        /// <summary>
        /// Purchases (entries with no issued note and another data origin) and incoming transfers
        /// (entries of an issued note of data origin 15); the counterpart is the supplier.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosComprasTransferenciasEntrada(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro)
        {
            // Purchases are wanted when the filter lists the purchase operation type or the
            // Compras origin. Transfers are wanted when it lists the transfer type or the
            // TransferenciasEntrada origin. For example, TiposOperacoes holding only the transfer
            // type, with no origins, gives compras false and transferencias true. TiposOperacoes
            // and OrigensMovimentacoes must not be null, because Contains is called on them
            // directly.
            var compras = filtro.TiposOperacoes.Contains(_tipoOperacaoCompra) || filtro.OrigensMovimentacoes.Contains(EOrigemMovimentacaoAgrotoxicoIntegracao.Compras);
            // When both flags are false, neither branch of the where clause can hold, so the query
            // yields no rows and does not fail.
            var transferencias = filtro.TiposOperacoes.Contains(_tipoOperacaoTransferencia) || filtro.OrigensMovimentacoes.Contains(EOrigemMovimentacaoAgrotoxicoIntegracao.TransferenciasEntrada);

            // Every join here is an inner join, so a note whose item, material or supplier row is
            // missing yields nothing. A note with several items yields one row per item. The two
            // branches of the where clause cannot overlap, because one requires CodigoNotaEmitida
            // to be null and the other requires it to be set, so a row is never counted both as a
            // purchase and as a transfer.
            return from nota in Contexto.ObterTabela<NotaCompra>()
                   join item in Contexto.ObterTabela<NotaCompraItens>() on nota.Codigo equals item.CodigoEntrada
                   join material in Contexto.ObterTabela<Material>() on item.CodigoMaterial equals material.Codigo
                   join fornecedor in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals fornecedor.Codigo
                   where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                         && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
                         && ((compras && nota.CodigoNotaEmitida == null && nota.CodigoOrigemDados != _codigoOrigemDadosOutrasNotas)
                             || (transferencias && nota.CodigoNotaEmitida != null && nota.CodigoOrigemDados == _codigoOrigemDadosOutrasNotas))
                   let transferencia = nota.CodigoNotaEmitida != null
                   select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
                   {
                       // The transferencia value uses the same null test as the where clause. A
                       // row that passed the transfer branch is therefore always labelled as a
                       // transfer, and a purchase row as a purchase. Both the origin and the
                       // operation type follow that single test, so they stay consistent. With an
                       // entry flow and DocumentoDaEmpresa false, the enrichment step makes the
                       // supplier the emitter and the company the recipient.
                       Origem = transferencia ? EOrigemMovimentacaoAgrotoxicoIntegracao.TransferenciaNotaEntrada : EOrigemMovimentacaoAgrotoxicoIntegracao.CompraNotaEntrada,
                       TipoOperacao = transferencia ? _tipoOperacaoTransferencia : _tipoOperacaoCompra,
                       FluxoOperacao = _operacaoEntrada,
                       CodigoEmpresa = nota.CodigoEmpresa,
                       CodigoFilial = nota.CodigoFilial,
                       CodigoLancamento = nota.Codigo,
                       CodigoItem = item.Codigo,
                       CodigoMaterial = item.CodigoMaterial,
                       CodigoCidade = fornecedor.CodigoCidade,
                       DocumentoContraparte = fornecedor.NumeroCPFCNPJSemFormatacao,
                       DocumentoDaEmpresa = false,
                       SerieNotaFiscal = nota.Serie,
                       NotaFiscal = nota.NumeroDocumento,
                       ChaveAcessoNotaFiscal = nota.ChaveEletronica,
                       DataOperacao = nota.DataEmissaoDocumento,
                       Lote = item.CodigoLote,
                       QuantidadeMovimentada = item.Quantidade,
                       Observacao = nota.Observacao
                   };
        }

        /// <summary>
        /// Purchase returns: outgoing issued notes of a return type (3, 4) that import a purchase entry,
        /// whose number and series they report; the document is the company's, the city its branch's.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosDevolucoesSaida(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro) =>
            from nota in Contexto.ObterTabela<OutrasNotasEmitidas>()
            join item in Contexto.ObterTabela<OutrasNotasItens>() on nota.Codigo equals item.CodigoNota
            join material in Contexto.ObterTabela<Material>() on item.CodigoProduto equals material.Codigo
            join tipoDocumento in Contexto.ObterTabela<TipoDocumento>() on nota.CodigoTipoDocumento equals tipoDocumento.Codigo
            from compra in Contexto.ObterTabela<NotaCompra>().Where(compra => compra.Codigo == nota.CodigoNotaFaturamentoImportada || compra.Codigo == nota.CodigoNotaImportada)
            join cliente in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals cliente.Codigo
            join filial in Contexto.ObterTabela<Filial>() on nota.CodigoFilial equals filial.Codigo
            join entidadeFilial in Contexto.ObterTabela<Entidade>() on filial.CodigoEntidade equals entidadeFilial.Codigo
            where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                  && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
                  && tipoDocumento.CodigoOperacao == _codigoOperacaoSaida && _tiposDevolucaoSaida.Contains(tipoDocumento.CodigoTipoDevolucao)
            select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
            {
                // The purchase is matched with a filtered from clause instead of a join, so a
                // return note whose two import codes match no purchase is dropped. If the two
                // codes point to two different purchases, each item appears once for each of them.
                // The number and series come from the matched purchase, while the access key is
                // the return note's own. Because DocumentoDaEmpresa is true, Documento becomes the
                // company's CnpjCpf. With the exit flow, the company is the emitter and the note's
                // entity is the recipient.
                Origem = EOrigemMovimentacaoAgrotoxicoIntegracao.DevolucaoNotaEmitida,
                TipoOperacao = _tipoOperacaoDevolucao,
                FluxoOperacao = _operacaoSaida,
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.Codigo,
                CodigoItem = item.CodigoItem,
                CodigoMaterial = item.CodigoProduto,
                CodigoCidade = entidadeFilial.CodigoCidade,
                DocumentoContraparte = cliente.NumeroCPFCNPJ,
                DocumentoDaEmpresa = true,
                SerieNotaFiscal = compra.Serie,
                NotaFiscal = compra.NumeroDocumento,
                ChaveAcessoNotaFiscal = nota.NumeroChaveNfe,
                DataOperacao = nota.DataEmissao,
                Lote = item.CodigoLote,
                QuantidadeMovimentada = item.Quantidade,
                Observacao = nota.Observacao
            };

        /// <summary>
        /// Sales: billing notes with a prescription generated for the item's material; the counterpart
        /// is the customer, and the prescription gives the ART and its number.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosVendas(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro) =>
            from nota in Contexto.ObterTabela<NotaFiscal>()
            join item in Contexto.ObterTabela<NotaFiscalItens>() on nota.Codigo equals item.CodigoLancamento
            join material in Contexto.ObterTabela<Material>() on item.CodigoMaterial equals material.Codigo
            join receituario in Contexto.ObterTabela<ReceituarioGerado>() on new { CodigoLancamento = nota.Codigo, CodigoMaterial = (int?)item.CodigoMaterial }
                equals new { receituario.CodigoLancamento, receituario.CodigoMaterial }
            join cliente in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals cliente.Codigo
            from serie in Contexto.ObterTabela<SerieNota>().Where(serie => serie.Codigo == nota.CodigoSerieNotaFiscal).DefaultIfEmpty()
            where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                  && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
            select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
            {
                // The prescription join uses a composite anonymous key, and item.CodigoMaterial is
                // cast to int? so that its member types match receituario's. Items with no
                // generated prescription for their material are dropped. An item with several
                // prescriptions for the same note and material repeats once per prescription. The
                // series uses a left join, so a note with no matching series row is kept, and
                // SerieNotaFiscal then carries no series number.
                Origem = EOrigemMovimentacaoAgrotoxicoIntegracao.VendaNotaFaturamento,
                TipoOperacao = _tipoOperacaoVenda,
                FluxoOperacao = _operacaoSaida,
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.Codigo,
                CodigoItem = item.CodigoItem,
                CodigoMaterial = item.CodigoMaterial,
                CodigoCidade = cliente.CodigoCidade,
                DocumentoContraparte = cliente.NumeroCPFCNPJ,
                DocumentoDaEmpresa = false,
                SerieNotaFiscal = serie.NumeroSerie,
                NotaFiscal = nota.NumeroDocumento,
                ChaveAcessoNotaFiscal = nota.ChaveEletronica,
                DataOperacao = nota.DataEmissao,
                Lote = item.CodigoLote,
                QuantidadeMovimentada = item.Quantidade,
                Observacao = nota.Observacao,
                NumeroArt = receituario.NumeroArt,
                NumeroReceituario = receituario.NumeroReceita
            };

        /// <summary>
        /// Outgoing transfers: issued notes of an outgoing transfer type; the counterpart is the note's
        /// entity.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosTransferenciasSaida(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro) =>
            from nota in Contexto.ObterTabela<OutrasNotasEmitidas>()
            join item in Contexto.ObterTabela<OutrasNotasItens>() on nota.Codigo equals item.CodigoNota
            join material in Contexto.ObterTabela<Material>() on item.CodigoProduto equals material.Codigo
            join tipoDocumento in Contexto.ObterTabela<TipoDocumento>() on nota.CodigoTipoDocumento equals tipoDocumento.Codigo
            join entidade in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals entidade.Codigo
            from serie in Contexto.ObterTabela<SerieNota>().Where(serie => serie.Codigo == nota.CodigoSerie).DefaultIfEmpty()
            where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                  && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
                  && tipoDocumento.Transferencia && tipoDocumento.CodigoOperacao == _codigoOperacaoSaida
            select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
            {
                // This source has no import link and no prescription, so NumeroArt and
                // NumeroReceituario are left unset. Only document types flagged as transfers with
                // the exit operation code pass the where clause. Because DocumentoDaEmpresa is
                // false, Documento takes the note entity's CPF/CNPJ. The exit flow makes the
                // company the emitter and that entity the recipient.
                Origem = EOrigemMovimentacaoAgrotoxicoIntegracao.TransferenciaNotaEmitida,
                TipoOperacao = _tipoOperacaoTransferencia,
                FluxoOperacao = _operacaoSaida,
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.Codigo,
                CodigoItem = item.CodigoItem,
                CodigoMaterial = item.CodigoProduto,
                CodigoCidade = entidade.CodigoCidade,
                DocumentoContraparte = entidade.NumeroCPFCNPJ,
                DocumentoDaEmpresa = false,
                SerieNotaFiscal = serie.NumeroSerie,
                NotaFiscal = nota.NumeroDocumento,
                ChaveAcessoNotaFiscal = nota.NumeroChaveNfe,
                DataOperacao = nota.DataEmissao,
                Lote = item.CodigoLote,
                QuantidadeMovimentada = item.Quantidade,
                Observacao = nota.Observacao
            };

        /// <summary>
        /// Sale returns: incoming issued notes of a return type (1, 2, 5, 6) that import a billing note,
        /// whose number and series they report; the document is the company's, the city its branch's.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosDevolucoesEntrada(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro) =>
            from nota in Contexto.ObterTabela<OutrasNotasEmitidas>()
            join item in Contexto.ObterTabela<OutrasNotasItens>() on nota.Codigo equals item.CodigoNota
            join material in Contexto.ObterTabela<Material>() on item.CodigoProduto equals material.Codigo
            join tipoDocumento in Contexto.ObterTabela<TipoDocumento>() on nota.CodigoTipoDocumento equals tipoDocumento.Codigo
            from venda in Contexto.ObterTabela<NotaFiscal>().Where(venda => venda.Codigo == nota.CodigoNotaFaturamentoImportada || venda.Codigo == nota.CodigoNotaImportada)
            join cliente in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals cliente.Codigo
            join filial in Contexto.ObterTabela<Filial>() on nota.CodigoFilial equals filial.Codigo
            join entidadeFilial in Contexto.ObterTabela<Entidade>() on filial.CodigoEntidade equals entidadeFilial.Codigo
            from serie in Contexto.ObterTabela<SerieNota>().Where(serie => serie.Codigo == venda.CodigoSerieNotaFiscal).DefaultIfEmpty()
            where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                  && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
                  && tipoDocumento.CodigoOperacao == _codigoOperacaoEntrada && _tiposDevolucaoEntrada.Contains(tipoDocumento.CodigoTipoDevolucao)
            select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
            {
                // As with purchase returns, the sale is matched on either import code. A note that
                // matches no billing note is dropped, and one that matches two distinct billing
                // notes repeats per match. The series is looked up through the sale's series code,
                // not the return note's, so the reported number and series both describe the
                // original sale. With the entry flow, the enrichment step makes the customer the
                // emitter and the company the recipient, while Documento is the company's.
                Origem = EOrigemMovimentacaoAgrotoxicoIntegracao.DevolucaoNotaFaturamento,
                TipoOperacao = _tipoOperacaoDevolucao,
                FluxoOperacao = _operacaoEntrada,
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.Codigo,
                CodigoItem = item.CodigoItem,
                CodigoMaterial = item.CodigoProduto,
                CodigoCidade = entidadeFilial.CodigoCidade,
                DocumentoContraparte = cliente.NumeroCPFCNPJ,
                DocumentoDaEmpresa = true,
                SerieNotaFiscal = serie.NumeroSerie,
                NotaFiscal = venda.NumeroDocumento,
                ChaveAcessoNotaFiscal = nota.NumeroChaveNfe,
                DataOperacao = nota.DataEmissao,
                Lote = item.CodigoLote,
                QuantidadeMovimentada = item.Quantidade,
                Observacao = nota.Observacao
            };

        /// <summary>
        /// Stock-count adjustments: an entry where the count found stock above zero, an exit otherwise,
        /// each with the counted quantity; the document is the company's, the city its branch's.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosAcertos(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro)
        {
            // A filter that lists the adjustment operation type turns on both directions at once.
            // The origin values can instead pick one direction only. For example, origins holding
            // only AcertoSaida, with no adjustment type, gives entradas false and saidas true.
            var entradas = filtro.TiposOperacoes.Contains(_tipoOperacaoAcerto) || filtro.OrigensMovimentacoes.Contains(EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoEntrada);
            // With only saidas set, the query keeps just the items whose NumeroQuantidadeEstoque
            // is zero or negative, such as 0 or -3.
            var saidas = filtro.TiposOperacoes.Contains(_tipoOperacaoAcerto) || filtro.OrigensMovimentacoes.Contains(EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoSaida);

            // The direction test is split at zero, with greater than zero for an entry and zero or
            // less for an exit. Every counted item therefore falls into exactly one direction, and
            // a stock of exactly 0 counts as an exit. The where clause and the entrada value use
            // the same comparison, so the kept rows are always labelled with the direction that
            // admitted them.
            return from contagem in Contexto.ObterTabela<MateriaisContagemEstoque>()
                   join item in Contexto.ObterTabela<MateriaiContagemEstoqueItem>() on contagem.CodigoLancamento equals item.CodigoLancamento
                   join material in Contexto.ObterTabela<Material>() on item.CodigoMaterial equals material.Codigo
                   join filial in Contexto.ObterTabela<Filial>() on contagem.CodigoFilial equals filial.Codigo
                   join entidadeFilial in Contexto.ObterTabela<Entidade>() on filial.CodigoEntidade equals entidadeFilial.Codigo
                   where contagem.CodigoEmpresa == filtro.CodigoEmpresa && contagem.CodigoFilial == filtro.CodigoFilial
                         && contagem.CodigoStatus == EStatusLancamento.Valido && material.Agrotoxico
                         && ((entradas && item.NumeroQuantidadeEstoque > 0) || (saidas && item.NumeroQuantidadeEstoque <= 0))
                   let entrada = item.NumeroQuantidadeEstoque > 0
                   select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
                   {
                       // For example, an item with NumeroQuantidadeEstoque 5 becomes an entry
                       // adjustment, and one with 0 becomes an exit adjustment. The moved quantity
                       // is NumeroQuantidadeContagem, the counted figure, not the stock figure
                       // that chose the direction. No series, note number or access key is set.
                       // The counterpart document is the branch's own entity, so both emitter and
                       // recipient come from the company's side.
                       Origem = entrada ? EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoEntradaContagemEstoque : EOrigemMovimentacaoAgrotoxicoIntegracao.AcertoSaidaContagemEstoque,
                       TipoOperacao = _tipoOperacaoAcerto,
                       FluxoOperacao = entrada ? _operacaoEntrada : _operacaoSaida,
                       CodigoEmpresa = contagem.CodigoEmpresa,
                       CodigoFilial = contagem.CodigoFilial,
                       CodigoLancamento = contagem.CodigoLancamento,
                       CodigoItem = item.CodigoItem,
                       CodigoMaterial = item.CodigoMaterial,
                       CodigoCidade = entidadeFilial.CodigoCidade,
                       DocumentoContraparte = entidadeFilial.NumeroCPFCNPJ,
                       DocumentoDaEmpresa = true,
                       DataOperacao = contagem.DataLancamento,
                       Lote = item.CodigoLote,
                       QuantidadeMovimentada = item.NumeroQuantidadeContagem,
                       Observacao = contagem.DescricaoObs
                   };
        }

        /// <summary>
        /// Sales and use by issued notes with a prescription generated for the item's material: a use
        /// note (use and consumption type) goes out as "US" with no number or series, any other as a sale.
        /// </summary>
        private IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> ObterLancamentosVendasUso(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro) =>
            from nota in Contexto.ObterTabela<OutrasNotasEmitidas>()
            join item in Contexto.ObterTabela<OutrasNotasItens>() on nota.Codigo equals item.CodigoNota
            join material in Contexto.ObterTabela<Material>() on item.CodigoProduto equals material.Codigo
            join tipoDocumento in Contexto.ObterTabela<TipoDocumento>() on nota.CodigoTipoDocumento equals tipoDocumento.Codigo
            join receituario in Contexto.ObterTabela<ReceituarioGerado>() on new { CodigoLancamento = (int?)nota.Codigo, CodigoMaterial = (int?)item.CodigoProduto }
                equals new { CodigoLancamento = receituario.CodigoLancamentoOutras, receituario.CodigoMaterial }
            join entidade in Contexto.ObterTabela<Entidade>() on nota.CodigoEntidade equals entidade.Codigo
            from serie in Contexto.ObterTabela<SerieNota>().Where(serie => serie.Codigo == nota.CodigoSerie).DefaultIfEmpty()
            where nota.CodigoEmpresa == filtro.CodigoEmpresa && nota.CodigoFilial == filtro.CodigoFilial
                  && nota.Status == EStatusLancamento.Valido && material.Agrotoxico
                  && tipoDocumento.CodigoOperacao == _codigoOperacaoSaida
            select new ObterMovimentacoesAgrotoxicoIntegracaoLancamento
            {
                // The prescription join matches receituario.CodigoLancamentoOutras, and both sides
                // are cast to int? so that the anonymous key types agree. Issued exit notes
                // without a generated prescription for the item's material are dropped. The origin
                // is the same for sales and use; only the operation type and the blanked number
                // and series tell them apart. For example, a use-and-consumption document type
                // gives the use operation, a null series and a null note number.
                Origem = EOrigemMovimentacaoAgrotoxicoIntegracao.VendaUsoNotaEmitida,
                TipoOperacao = tipoDocumento.NotaUsoConsumo ? _tipoOperacaoUso : _tipoOperacaoVenda,
                FluxoOperacao = _operacaoSaida,
                CodigoEmpresa = nota.CodigoEmpresa,
                CodigoFilial = nota.CodigoFilial,
                CodigoLancamento = nota.Codigo,
                CodigoItem = item.CodigoItem,
                CodigoMaterial = item.CodigoProduto,
                CodigoCidade = entidade.CodigoCidade,
                DocumentoContraparte = entidade.NumeroCPFCNPJSemFormatacao,
                DocumentoDaEmpresa = false,
                SerieNotaFiscal = tipoDocumento.NotaUsoConsumo ? null : serie.NumeroSerie,
                NotaFiscal = tipoDocumento.NotaUsoConsumo ? null : nota.NumeroDocumento,
                ChaveAcessoNotaFiscal = nota.NumeroChaveNfe,
                DataOperacao = nota.DataEmissao,
                Lote = item.CodigoLote,
                QuantidadeMovimentada = item.Quantidade,
                Observacao = nota.Observacao,
                NumeroArt = receituario.NumeroArt,
                NumeroReceituario = receituario.NumeroReceita
            };

        /// <summary>
        /// Completes the movements with the material, its CIDASC pesticide and unit codes, the branch's
        /// CIDASC registration and the city's IBGE code. The movement's document is the company's or the
        /// counterpart's; on an entry the counterpart issues and the company receives, on an exit the
        /// other way round. A null query (no source chosen) stays null.
        /// </summary>
        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> ObterMovimentacoesAgrotoxicos(IQueryable<ObterMovimentacoesAgrotoxicoIntegracaoLancamento> lancamentos, int codigoUsuario)
        {
            // A null query stands for no movements. Both transmission filters use a
            // null-conditional call, so the null reaches the caller, who must check for it before
            // enumerating.
            if (lancamentos == null) return null;

            // These are all inner joins, so a movement is dropped if any of these rows is missing:
            // a material, a MaterialAgrotoxico row keyed by the material code, a unit, a branch
            // matching both company and branch, a company, or a city. The branch join uses both
            // codes, so a branch code that belongs to another company cannot supply the CIDASC
            // registration. The city is the counterpart's or the branch entity's, depending on the
            // source.
            return from lancamento in lancamentos
                   join material in Contexto.ObterTabela<Material>() on lancamento.CodigoMaterial equals material.Codigo
                   join agrotoxico in Contexto.ObterTabela<MaterialAgrotoxico>() on lancamento.CodigoMaterial equals agrotoxico.Codigo
                   join unidade in Contexto.ObterTabela<MaterialUnidade>() on material.CodigoUnidade equals unidade.Codigo
                   join filial in Contexto.ObterTabela<Filial>() on new { lancamento.CodigoEmpresa, Codigo = lancamento.CodigoFilial } equals new { filial.CodigoEmpresa, filial.Codigo }
                   join empresa in Contexto.ObterTabela<BD.Tabelas.Empresa>() on lancamento.CodigoEmpresa equals empresa.Codigo
                   join cidade in Contexto.ObterTabela<Cidade>() on lancamento.CodigoCidade equals cidade.Codigo
                   select new ObterMovimentacaoAgrotoxicoIntegracao
                   {
                       // Documento, emitter and recipient are chosen per row. For example, a sale
                       // has exit flow and DocumentoDaEmpresa false, which gives Documento as the
                       // customer, emitter as the company and recipient as the customer. A sale
                       // return has entry flow and DocumentoDaEmpresa true, which gives Documento
                       // as the company, emitter as the customer and recipient as the company.
                       // CodigoUsuarioProcessamento is the caller's codigoUsuario, the same for
                       // every row.
                       Origem = lancamento.Origem,
                       CodigoEmpresa = lancamento.CodigoEmpresa,
                       CodigoFilial = lancamento.CodigoFilial,
                       CodigoLancamento = lancamento.CodigoLancamento,
                       CodigoItem = lancamento.CodigoItem,
                       CodigoUsuarioProcessamento = codigoUsuario,
                       TipoOperacao = lancamento.TipoOperacao,
                       FluxoOperacao = lancamento.FluxoOperacao,
                       CodigoMaterial = lancamento.CodigoMaterial,
                       DescricaoMaterial = material.Descricao,
                       NumeroRegistroCidasc = filial.NumeroRegistroCidasc,
                       CodigoAgrotoxicoCidasc = agrotoxico.CodigoAgrotoxicoCidasc,
                       CodigoUnidadeAgrotoxico = unidade.CodigoUnidadeMedidaAgrotoxico,
                       SerieNotaFiscal = lancamento.SerieNotaFiscal,
                       NotaFiscal = lancamento.NotaFiscal,
                       ChaveAcessoNotaFiscal = lancamento.ChaveAcessoNotaFiscal,
                       DataOperacao = lancamento.DataOperacao,
                       Lote = lancamento.Lote,
                       QuantidadeMovimentada = lancamento.QuantidadeMovimentada,
                       Observacao = lancamento.Observacao,
                       Documento = lancamento.DocumentoDaEmpresa ? empresa.CnpjCpf : lancamento.DocumentoContraparte,
                       DocumentoEmitente = lancamento.FluxoOperacao == _operacaoEntrada ? lancamento.DocumentoContraparte : empresa.CnpjCpf,
                       DocumentoDestinatario = lancamento.FluxoOperacao == _operacaoEntrada ? empresa.CnpjCpf : lancamento.DocumentoContraparte,
                       CodigoMunicipioIbge = cidade.CodigoRais,
                       NumeroArt = lancamento.NumeroArt,
                       NumeroReceituario = lancamento.NumeroReceituario
                   };
        }

        /// <summary>
        /// A cancellation only takes movements already transmitted (same entry, item, operation
        /// type, flow, company and branch).
        /// </summary>
        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> AplicarFiltroTransmissaoCancelamento(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro, IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> consulta) =>
            consulta?.Where(movimentacao => Contexto.ObterTabela<MovimentacaoAgrotoxicoTransmitido>().Any(transmitido =>
                transmitido.CodigoLancamento == movimentacao.CodigoLancamento &&
                transmitido.CodigoItem == movimentacao.CodigoItem &&
                transmitido.TipoOperacao == movimentacao.TipoOperacao &&
                transmitido.Fluxo == movimentacao.FluxoOperacao &&
                transmitido.CodigoEmpresa == movimentacao.CodigoEmpresa &&
                transmitido.CodigoFilial == movimentacao.CodigoFilial));

        /// <summary>
        /// A send only takes movements never transmitted (same entry, item, operation
        /// type, flow, company and branch).
        /// </summary>
        private IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> AplicarFiltroTransmissaoEnvio(ObterMovimentacoesAgrotoxicoIntegracaoFiltro filtro, IQueryable<ObterMovimentacaoAgrotoxicoIntegracao> consulta) =>
            consulta?.Where(movimentacao => !Contexto.ObterTabela<MovimentacaoAgrotoxicoTransmitido>().Any(transmitido =>
                transmitido.CodigoLancamento == movimentacao.CodigoLancamento &&
                transmitido.CodigoItem == movimentacao.CodigoItem &&
                transmitido.TipoOperacao == movimentacao.TipoOperacao &&
                transmitido.Fluxo == movimentacao.FluxoOperacao &&
                transmitido.CodigoEmpresa == movimentacao.CodigoEmpresa &&
                transmitido.CodigoFilial == movimentacao.CodigoFilial));
    }
}
