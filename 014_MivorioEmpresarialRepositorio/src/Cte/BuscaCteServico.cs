/*
 * Finds transport-document records in the database that are ready to export, plus a few direct
 * lookups, all through one shared context. Each Buscar list method builds a LinqToDB query with
 * the same steps: an inclusive emission-date range, status 2 or 4, return status 100, stored XML
 * present, and no matching row in LogExportacaoArquivosCte for that record type. Each then runs at
 * once via ToList. The grouped-billing method instead returns an unexecuted query for the caller
 * to extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Cte;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Repositorio.Cte
{
    public class BuscaCteServico
    {
        /// <summary>
        /// Held as the base context type, while the constructor takes BancoContexto. Every query
        /// below reads through this one instance.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        public BuscaCteServico(BancoContexto bancoContexto)
        {
            _contexto = bancoContexto;            
        }

        /// <summary>
        /// Both date bounds are inclusive. If dataFim is a midnight value, a record stamped later
        /// that same day is left out. If dataInicio is after dataFim, the result is empty. A record
        /// is skipped only when a log row has the Cte flag set and the same NrChave. Log rows with
        /// other flags do not exclude it.
        /// </summary>
        public List<CTETransportesConhecimentoFrete> BuscarCte(DateTime dataInicio, DateTime dataFim)
        {
            return _contexto
                .CTETransporteConhecimentoFrete
                .Where(cte => cte.DataEmissao >= dataInicio && cte.DataEmissao <= dataFim)
                .Where(cte => cte.CodigoStatus == 2 || cte.CodigoStatus == 4)
                .Where(cte => cte.CodigoStatusCteRetorno == 100 && cte.ImagemXml != null)
                .Where(cte => !_contexto.LogExportacaoArquivosCte.Any(log =>  log.Cte && log.NrChave == cte.NumeroChaveCTE))
                .ToList();
        }

        /// <summary>
        /// The inner join keeps one row per correction letter, so a document with three letters
        /// yields three rows and one with none yields nothing. Date and status tests read the
        /// parent document, while the XML test reads the letter. The export log is matched by
        /// protocol number, not key.
        /// </summary>
        public List<TransporteConhecimentoFreteCartaCorrecao> BuscarCteCartaCorrecao(DateTime dataInicio, DateTime dataFim)
        {
            return _contexto
                .CTETransporteConhecimentoFrete
                .Join(_contexto.TransporteConhecimentoFreteCartaCorrecao, cte => cte.Codigo, cteCartaCorrecao => cteCartaCorrecao.CodigoId, (cte, cteCartaCorrecao) => new { cte , cteCartaCorrecao})
                .Where(cte => cte.cte.DataEmissao >= dataInicio && cte.cte.DataEmissao <= dataFim)
                .Where(cte => cte.cte.CodigoStatus == 2 || cte.cte.CodigoStatus == 4)
                .Where(cte => cte.cte.CodigoStatusCteRetorno == 100 && cte.cteCartaCorrecao.ImagemXml != null)
                .Where(cte => !_contexto.LogExportacaoArquivosCte.Any(log =>  log.CteCartaCorrecao && log.NrProtocolo == cte.cteCartaCorrecao.NumeroProtocoloCce))
                .Select(cte => cte.cteCartaCorrecao)
                .ToList();
        }
        
        /// <summary>
        /// The log match uses the event's NumeroChaveDocumentoVinculado rather than the parent
        /// document's key. Two events sharing that key are therefore both skipped once either is
        /// logged.
        /// </summary>
        public List<TransporteConhecimentoFreteEventoMultimodal> BuscarCteEventoMultiModal(DateTime dataInicio, DateTime dataFim)
        {
            return _contexto
                .CTETransporteConhecimentoFrete
                .Join(_contexto.TransporteConhecimentoFreteEventoMultimodal, cte => cte.Codigo, cteMultiModal => cteMultiModal.CodigoId, (cte, cteMultiModal) => new { cte , cteMultiModal})
                .Where(cte => cte.cte.DataEmissao >= dataInicio && cte.cte.DataEmissao <= dataFim)
                .Where(cte => cte.cte.CodigoStatus == 2 || cte.cte.CodigoStatus == 4)
                .Where(cte => cte.cte.CodigoStatusCteRetorno == 100 && cte.cteMultiModal.ImagemXml != null)
                .Where(cte => !_contexto.LogExportacaoArquivosCte.Any(log =>  log.CteEventoMultimodal && log.NrChave == cte.cteMultiModal.NumeroChaveDocumentoVinculado))
                .Select(cte => cte.cteMultiModal)
                .ToList();
        }

        /// <summary>
        /// Same filters as BuscarCte, applied to the OS table and matched to the log through the
        /// CteOs flag and NumeroChaveCte.
        /// </summary>
        public List<TransporteConhecimentoFreteOs> BuscarCteOs(DateTime dataInicio, DateTime dataFim)
        {
            return _contexto
                .TransporteConhecimentoFreteOs
                .Where(cteOs => cteOs.DataEmissao >= dataInicio && cteOs.DataEmissao <= dataFim)
                .Where(cteOs => cteOs.CodigoStatus == 2 || cteOs.CodigoStatus == 4)
                .Where(cteOs => cteOs.CodigoStatusCteRetorno == 100 && cteOs.ImagemXml != null)
                .Where(cteOs => !_contexto.LogExportacaoArquivosCte.Any(log =>  log.CteOs && log.NrChave == cteOs.NumeroChaveCte))
                .ToList();
        }
        
        /// <summary>
        /// This join links on CodigoConhecimento, unlike the non-OS correction letters, which link
        /// on Codigo.
        /// </summary>
        public List<TransporteConhecimentoFreteCartaCorrecaoOs> BuscarCteCartaCorrecaoOs(DateTime dataInicio, DateTime dataFim)
        {
            return _contexto
                .TransporteConhecimentoFreteOs
                .Join(_contexto.TransporteConhecimentoFreteCartaCorrecaoOs, cteOs => cteOs.CodigoConhecimento, cteCartaCorrecaoOs => cteCartaCorrecaoOs.CodigoId, (cteOs, cteCartaCorrecaoOs) => new { cteOs , cteCartaCorrecaoOs})
                .Where(cteOs => cteOs.cteOs.DataEmissao >= dataInicio && cteOs.cteOs.DataEmissao <= dataFim)
                .Where(cteOs => cteOs.cteOs.CodigoStatus == 2 || cteOs.cteOs.CodigoStatus == 4)
                .Where(cteOs => cteOs.cteOs.CodigoStatusCteRetorno == 100 && cteOs.cteCartaCorrecaoOs.ImagemXml != null)
                .Where(cteOs => !_contexto.LogExportacaoArquivosCte.Any(log =>  log.CteOsCartaCorrecao && log.NrProtocolo == cteOs.cteCartaCorrecaoOs.NumeroProtocoloCce))
                .Select(cteOs => cteOs.cteCartaCorrecaoOs)
                .ToList();
        }

        /// <summary>
        /// The SQL runs only when the caller enumerates the result. LoadWith pulls the four related
        /// records into that same query, so enumerate while the context is still open.
        /// </summary>
        public IQueryable<CTETransportesConhecimentoFrete> BuscaCtesParaFaturamentoAgrupado(Expression<Func<CTETransportesConhecimentoFrete, bool>> filtro)
        {
            return _contexto.BuscarTodosRegistros<CTETransportesConhecimentoFrete>()
                .Where(filtro)
                .LoadWith(x => x.Destinatario)
                .LoadWith(x => x.Remetente)
                .LoadWith(x => x.Carteira)
                .LoadWith(x => x.FormaPagamento);
        }

        /// <summary>
        /// Returns null when no record has this code.
        /// </summary>
        public CTETransportesConhecimentoFrete BuscarCtePorId(int codigoCte)
        {
            return _contexto.CTETransporteConhecimentoFrete.Where(cte => cte.Codigo == codigoCte).FirstOrDefault();
        }

        public SerieNota BuscaSerieCte(int codigoSerie, int codigoFilial, int codigoEmpresa)
        {
            // Matches only when code, branch and company all agree. Returns null otherwise.
            return _contexto.Series.Where(serie => serie.Codigo == codigoSerie && serie.CodigoFilial == codigoFilial && serie.CodigoEmpresa == codigoEmpresa).FirstOrDefault();
        }
    }
}
