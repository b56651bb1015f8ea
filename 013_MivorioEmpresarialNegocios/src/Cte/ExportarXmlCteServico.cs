/*
 * Copies stored CT-e XML documents for a date window into an export directory, using one subfolder
 * per document kind, and logs each newly written file. The constructor fixes the window and the
 * directory from the first rows of the system and CT-e configuration tables. ExportarArquivosCte
 * then queries five kinds through BuscaCteServico and writes each ImagemXml under its key or
 * protocol number. A LogExportacaoArquivosCte row is inserted only when a file was actually
 * written, and nothing runs when no directory is configured.
 */
using System;
using System.IO;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Cte;

namespace Mivorio.Empresarial.Negocios.Cte
{
    public class ExportarXmlCteServico
    {
        #region Atributos Somente Leitura

        private readonly BancoContextoBase _contexto;
        private readonly BuscaCteServico _buscaCteServico;

        #endregion Atributos Somente Leitura

        #region Atributos Privados

        /// <summary>
        /// Set when the object is constructed, not when the export runs.
        /// </summary>
        private DateTime _dataFimExportacao;
        private DateTime _dataInicioExportacao;
        private string _diretorioExportacaoArquivos;

        #endregion Atributos Privados

        #region Construtores

        public ExportarXmlCteServico(BancoContexto bancoContexto)
        {
            _contexto = bancoContexto;
            _buscaCteServico = new BuscaCteServico(bancoContexto);
            BuscarDatas();
            ValidarDiretorioExportacaoCte();
        }

        #endregion Construtores

        #region Métodos Privados

        /// <summary>
        /// With no configuration row, both dates stay at default(DateTime). Otherwise the start is
        /// DataGeracaoArquivos, unless it is null or its text equals the minimum-value text, in
        /// which case it is midnight of the previous day. For example, an instance created at 10:00
        /// with no stored date covers yesterday 00:00 to today 10:00.
        /// </summary>
        private void BuscarDatas()
        {
            try
            {
                var configuracoesPadrao = _contexto.ConfiguracoesPadroesSistema.FirstOrDefault();
                if (configuracoesPadrao == null)
                    return;
                _dataFimExportacao = DateTime.Now;
                if (configuracoesPadrao.DataGeracaoArquivos != null &&
                    configuracoesPadrao.DataGeracaoArquivos.ToString() != "01/01/0001 00:00:00")
                    _dataInicioExportacao = configuracoesPadrao.DataGeracaoArquivos.Value;
                else
                    _dataInicioExportacao = DateTime.Now.Date.AddDays(-1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// An absent or empty setting leaves the field null, which ExportarArquivosCte treats as
        /// "export nothing". The directory is created here, at construction.
        /// </summary>
        private void ValidarDiretorioExportacaoCte()
        {
            try
            {
                var configuracoesCte = _contexto.ConfiguracoesCte.FirstOrDefault();
                var diretorioDfe = configuracoesCte?.DiretorioPadraoExportacao;
                if (string.IsNullOrEmpty(diretorioDfe))
                    return;
                if (!Directory.Exists(diretorioDfe)) Directory.CreateDirectory(diretorioDfe);
                _diretorioExportacaoArquivos = diretorioDfe;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when the file already exists, so files are never overwritten and rerunning
        /// an overlapping window adds no duplicate log rows. It also returns false on any exception
        /// while writing.
        /// </summary>
        private bool ExportarArquivo(byte[] dados, string nomeArquivo, string subDiretorio)
        {
            try
            {
                if (File.Exists(_diretorioExportacaoArquivos + "/" + subDiretorio + "/" + nomeArquivo)) return false;
                if (!Directory.Exists(_diretorioExportacaoArquivos + "/" + subDiretorio))
                    Directory.CreateDirectory(_diretorioExportacaoArquivos + "/" + subDiretorio);
                using (Stream sw =
                    new FileStream(
                        Path.Combine(_diretorioExportacaoArquivos + "/" + subDiretorio, nomeArquivo),
                        FileMode.OpenOrCreate)
                )
                {
                    sw.Write(dados, 0, dados.Length);
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Each call in ExportarArquivosCte sets exactly one kind flag, plus either a key or a
        /// protocol number depending on the kind.
        /// </summary>
        private LogExportacaoArquivosCte CriarEntidadeLog(bool cte = false, bool cteCartaCorrecao = false,
            bool cteEventoMultimodal = false, bool cteOs = false, bool cteOsCartaCorrecao = false,
            string nrChave = null, string nrProtocolo = null)
        {
            return new LogExportacaoArquivosCte
            {
                Cte = cte,
                CteCartaCorrecao = cteCartaCorrecao,
                CteEventoMultimodal = cteEventoMultimodal,
                CteOs = cteOs,
                CteOsCartaCorrecao = cteOsCartaCorrecao,
                NrChave = nrChave,
                NrProtocolo = nrProtocolo,
                DataExportacao = DateTime.Now
            };
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        public void ExportarArquivosCte()
        {
            try
            {
                if (string.IsNullOrEmpty(_diretorioExportacaoArquivos)) return;
                // The five kinds run in order, with correction letters named by protocol number
                // and the others by key. An exception in one query or insert stops the remaining
                // kinds.
                _buscaCteServico.BuscarCte(_dataInicioExportacao, _dataFimExportacao).ForEach(x =>
                {
                    if (ExportarArquivo(x.ImagemXml, x.NumeroChaveCTE + ".xml", "CTE"))
                        _contexto.Inserir(CriarEntidadeLog(true, false, false, false, false, x.NumeroChaveCTE));
                });
                _buscaCteServico.BuscarCteCartaCorrecao(_dataInicioExportacao, _dataFimExportacao).ForEach(x =>
                {
                    if (ExportarArquivo(x.ImagemXml, x.NumeroProtocoloCce + ".xml", "CTE_CARTA_CORRECAO"))
                        _contexto.Inserir(CriarEntidadeLog(false, true, false, false, false, null, x.NumeroProtocoloCce));
                });
                _buscaCteServico.BuscarCteEventoMultiModal(_dataInicioExportacao, _dataFimExportacao).ForEach(x =>
                {
                    if (ExportarArquivo(x.ImagemXml, x.NumeroChaveDocumentoVinculado + ".xml",
                        "CTE_EVENTO_MULTI_MODAL"))
                        _contexto.Inserir(CriarEntidadeLog(false, false, true, false, false,
                            x.NumeroChaveDocumentoVinculado));
                });
                _buscaCteServico.BuscarCteOs(_dataInicioExportacao, _dataFimExportacao).ForEach(x =>
                {
                    if (ExportarArquivo(x.ImagemXml, x.NumeroChaveCte + ".xml", "CTE_OS"))
                        _contexto.Inserir(CriarEntidadeLog(false, false, false, true, false, x.NumeroChaveCte));
                });
                _buscaCteServico.BuscarCteCartaCorrecaoOs(_dataInicioExportacao, _dataFimExportacao).ForEach(x =>
                {
                    if (ExportarArquivo(x.ImagemXml, x.NumeroProtocoloCce + ".xml", "CTE_OS_CARTA_CORRECAO"))
                        _contexto.Inserir(CriarEntidadeLog(false, false, false, false, true, null,
                            x.NumeroProtocoloCce));
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Métodos Públicos
    }
}
