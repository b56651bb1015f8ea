/*
 * Generates DANFE PDF files and copies of saved XML for the notes in a date window, using a
 * Crystal Reports document and DanfeRepositorio. GerarArquivosDanfe sets the window, clears the
 * user's temporary DANFE rows, then walks sale notes and then other notes. For each note,
 * ObterDadosEmpresaLayout loads the company, branch and report layout into instance fields; the
 * saved XML is written out, the note is recorded, and AnexarDanfeLancamento configures the report,
 * draws the barcode image and exports the PDF. These per-note fields and the single ReportDocument
 * are shared across iterations, so the steps must keep that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.ConfEmpresa;
using Mivorio.Empresarial.Entities.Danfe;
using Mivorio.Empresarial.Entities.Danfe.Enums;
using Mivorio.Empresarial.Entities.DadosConexao;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.Negocios.Nfe;
using Mivorio.Empresarial.Repositorio.Danfe;

namespace Mivorio.Empresarial.Negocios.Danfe
{
    public class Danfe
    {
        /// <summary>
        /// Used to clear the temporary DANFE rows, to fetch the notes, and in the report's record
        /// selection next to the lancamento code.
        /// </summary>
        private readonly int _codigoUsuario;
        /// <summary>
        /// Overwritten for each note by ObterDadosEmpresaLayout and then used in the XML, barcode
        /// and PDF file names.
        /// </summary>
        private int _codigoFilial;
        private int _codigoEmpresa;
        private ConfiguracaoEmpresa _configuracaoEmpresa;
        private readonly DanfeRepositorio _danfeRepositorio;
        private readonly ConexaoDados _conexaoDados;
        /// <summary>
        /// One report document is reused for every note: ObterDadosEmpresaLayout assigns its
        /// FileName, ConfigurarReport sets logon and selection, and GerarRelatorioPdf closes it
        /// after each export.
        /// </summary>
        private readonly ReportDocument _report;
        /// <summary>
        /// Set by BuscarDatas; the window ends at the current moment and starts at midnight of the
        /// last generation date or of yesterday.
        /// </summary>
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        /// <summary>
        /// Its Descricao fills the Nome_Empresa formula; replaced for each note by
        /// ObterDadosEmpresaLayout.
        /// </summary>
        private Entities.Empresa.Empresa _empresa;
        /// <summary>
        /// Filled from ConexaoDados in ConfigurarReport and read again by GerarRelatorioPdf for
        /// SetDatabaseLogon.
        /// </summary>
        private ConnectionInfo _crDbConnection;

        #region Construtor
        public Danfe(IRepositorioBase repositorio, int codigoUsuario, string sessaoId, ConexaoDados conexaoDados)
        {
            _codigoUsuario = codigoUsuario;
            _conexaoDados = conexaoDados;
            _danfeRepositorio = new DanfeRepositorio();
            _report = new ReportDocument();
            _crDbConnection = new ConnectionInfo();
        }

        /// <summary>
        /// Unlike the other constructor, this one starts with an empty Empresa, so _empresa is not
        /// null before ObterDadosEmpresaLayout runs.
        /// </summary>
        public Danfe(int codigoUsuario, ConexaoDados conexaoDados)
        {
            _empresa = new Entities.Empresa.Empresa();
            _codigoUsuario = codigoUsuario;
            _conexaoDados = conexaoDados;
            _danfeRepositorio = new DanfeRepositorio();
            _report = new ReportDocument();
            _crDbConnection = new ConnectionInfo();
        }
        #endregion

        #region XmlCancelamento
        /// <summary>
        /// Sale notes read the XML from the sale-note store; every other origin falls through to
        /// the other-notes store.
        /// </summary>
        private byte[] ObterXmlGerado(int codigoLancamento, OrigemNota origemNota)
        {
            if (origemNota == OrigemNota.NotaVenda)
                return _danfeRepositorio.XmlSalvoNotaVenda(codigoLancamento);

            return _danfeRepositorio.XmlSalvoOutrasNotas(codigoLancamento);
        }

        /// <summary>
        /// Writes to Xml_{branch}_{document number}.xml in the generation directory;
        /// FileMode.Create replaces an existing file, so processing a note again overwrites its
        /// XML. The branch comes from _codigoFilial, so ObterDadosEmpresaLayout must run first.
        /// </summary>
        private void AnexarXmlLancamento(byte[] xmlSalvo, int numeroDocumento)
        {
            MemoryStream memStream = new MemoryStream(xmlSalvo);
            FileStream fileStream = new FileStream(string.Format(@"{0}\Xml_{1}_{2}.xml", _danfeRepositorio.DiretorioGeracao(), _codigoFilial, numeroDocumento), FileMode.Create, FileAccess.ReadWrite);
            fileStream.Write(xmlSalvo, 0, memStream.ToArray().Count());
            fileStream.Close();
        }

        #endregion

        private void ExcluirRegistrosDanfeTabelaTemporaria()
        {
            _danfeRepositorio.ExcluirRegistrosDanfeTabelaTemporaria(_codigoUsuario);
        }

        /// <summary>
        /// For sale notes only the exact landscape name passes through; any other value, including
        /// null, gives the portrait layout, e.g. "rel_DanfePaisagem.lay" stays as is and "x"
        /// becomes "rel_DanfeRetrato.lay". Other origins first map the module through
        /// ObterLayoutsMunicipio.
        /// </summary>
        private string ObterLayoutRelatorio(string layoutDanfeRetrato, string moduloSoftwareNota, OrigemNota origemNota)
        {
            if (origemNota == OrigemNota.NotaVenda)
            {
                if (layoutDanfeRetrato == "rel_DanfePaisagem.lay")
                    return "rel_DanfePaisagem.lay";
                return "rel_DanfeRetrato.lay";
            }

            moduloSoftwareNota = ObterLayoutsMunicipio(moduloSoftwareNota);

            if (IsNumeric(moduloSoftwareNota))
                return string.Concat("rel_RPS_", moduloSoftwareNota, ".lay");

            return string.Concat("rel_RPS_", moduloSoftwareNota.Replace(" ", "_").Replace("-", "").Replace(".", ""), ".lay");
        }

        /// <summary>
        /// Maps a numeric code or a provider module name to an RPS layout file; several keys share
        /// one file, such as "GINFES" and "GINFES-FORTALEZA". The map is rebuilt on every call, the
        /// lookup is exact and case sensitive, and a key not in the map throws
        /// KeyNotFoundException.
        /// </summary>
        private string ObterLayoutsMunicipio(string moduloSoftwareNota)
        {
            //Base de Codigos IBGE
            Dictionary<string, string> layoutRps = new Dictionary<string, string>();
            layoutRps.Add("3506508", @"rel_RPS_Birigui_SP.lay");
            layoutRps.Add("4307005", @"rel_RPS_Erechim_RS.lay");
            layoutRps.Add("4108304", @"rel_RPS_Foz_Iguacu_PR.lay");
            layoutRps.Add("5208707", @"rel_RPS_Goiania_GO.lay");
            layoutRps.Add("3136702", @"rel_RPS_Juiz_Fora.lay");
            layoutRps.Add("4115200", @"rel_RPS_Maringa_PR.lay");
            layoutRps.Add("2408102", @"rel_RPS_Natal_RN.lay");
            layoutRps.Add("3534401", @"rel_RPS_Osasco_SP.lay");
            layoutRps.Add("3534708", @"rel_RPS_Ourinhos_SP.lay");
            layoutRps.Add("2611606", @"rel_RPS_Recife_PE.lay");
            layoutRps.Add("1600600", @"rel_RPS_Santana_AP.lay");
            layoutRps.Add("2927408", @"rel_RPS_Salvador_BA.lay");
            layoutRps.Add("4318705", @"rel_RPS_Sao_Leopoldo_RS.lay");
            layoutRps.Add("3205002", @"rel_RPS_Serra_ES.lay");
            layoutRps.Add("3550308", @"rel_RPS_SAO_PAULO_SP.lay");
            //Issonline
            layoutRps.Add("ABACO", @"rel_RPS_ABACO.lay");
            layoutRps.Add("ABASE", @"rel_RPS_Santo_Angelo_RS.lay");
            layoutRps.Add("AGILI", @"rel_RPS_AGILI.lay");
            layoutRps.Add("AGILI BLUE", @"rel_RPS_AGILI_BLUE.lay");
            layoutRps.Add("AGILI BLUE - CORE", @"rel_RPS_AGILI_BLUE.lay");
            layoutRps.Add("BOA-NOTA", @"rel_RPS_BOANOTA.lay");
            layoutRps.Add("DSFNET", @"rel_RPS_DSFNET.lay");
            layoutRps.Add("DUETO", @"rel_RPS_DUETO.lay");
            layoutRps.Add("EQUIPLANO", @"rel_RPS_EQUIPLANO.lay");
            layoutRps.Add("FINTELISS", @"rel_RPS_FINTELISS.lay");
            layoutRps.Add("FLY-NOTA", @"rel_RPS_FLYNOTA.lay");
            layoutRps.Add("GINFES", @"rel_RPS_GINFES.lay");
            layoutRps.Add("GINFES-FORTALEZA", @"rel_RPS_GINFES.lay");
            layoutRps.Add("GOVBR", @"rel_RPS_GOVBR.lay");
            layoutRps.Add("GOV-DIGITAL", @"rel_RPS_GOV_DIGITAL.lay");
            layoutRps.Add("GOVERNA", @"rel_RPS_GOVERNA.lay");
            layoutRps.Add("INFISC", @"rel_RPS_INFISC.lay");
            layoutRps.Add("ISSINTEL", @"rel_RPS_ISSINTEL.lay");
            layoutRps.Add("ISSNET", @"rel_RPS_ISSNET.lay");
            layoutRps.Add("MGM", @"rel_RPS_MGM.lay");
            layoutRps.Add("MODERNA", @"rel_RPS_MODERNO.lay");
            layoutRps.Add("NOTACONTROL", @"rel_RPS_NOTACONTROL.lay");
            layoutRps.Add("NOTA LEGAL", @"rel_RPS_NOTA_LEGAL.lay");
            layoutRps.Add("BHSISS", @"rel_RPS_NOTA_LEGAL.lay");
            layoutRps.Add("PUBLICA", @"rel_RPS_PUBLICA.lay");
            layoutRps.Add("SIMPLISS", @"rel_RPS_SIMPLISS.lay");
            layoutRps.Add("WEBISS", @"rel_RPS_WEBISS.lay");
            layoutRps.Add("SIGISS", @"rel_RPS_SIG_ISS.lay");
            layoutRps.Add("THEMA", @"rel_RPS_THEMA.lay");
            layoutRps.Add("ELOTECH", @"rel_RPS_ELOTECH.lay");
            layoutRps.Add("FISS-LEX", @"rel_RPS_FISS_LEX.lay");
            layoutRps.Add("E-TRANSPARENCIA", @"rel_rps_ETRANSPARENCIA.lay");


            // Retorna o Layout do Modulo Selecionado
            return layoutRps[moduloSoftwareNota];
        }

        private static bool IsNumeric(string data)
        {
            return data.AsEnumerable().Any(x => !char.IsDigit(x));
        }

        /// <summary>
        /// Needs _codigoFilial, _empresa and the report FileName set by ObterDadosEmpresaLayout.
        /// The barcode is drawn from ChaveNfe into NFe\Imagens\Barras_{lancamento}_{branch}.jpeg
        /// under the current directory, and the PDF is named after branch and document number, e.g.
        /// branch 2 and document 150 give Danfe_2_150.pdf.
        /// </summary>
        public void AnexarDanfeLancamento(NfeDanfe nfeDanfe)
        {
            ConfigurarReport(nfeDanfe);
            var barCodeNfe = new GerarCodigoDeBarrasNfe();
            barCodeNfe.Gerar(nfeDanfe.ChaveNfe, Environment.CurrentDirectory + string.Format(@"\NFe\Imagens\Barras_{0}_{1}.jpeg", nfeDanfe.CodigoLancamento, _codigoFilial));
            GerarRelatorioPdf(string.Format("Danfe_{0}_{1}", _codigoFilial, nfeDanfe.NumeroDocumento));
        }

        /// <summary>
        /// Looks in rpt\Personalizado first, then in rpt\Grafico, both under the current directory;
        /// the first existing path wins, and an empty string comes back when neither exists.
        /// </summary>
        public string BuscarRelatorio(string Relatorio)
        {
            var caminho = Environment.CurrentDirectory + @"\rpt\Personalizado\" + Relatorio;
            var caminhoGrafico = Environment.CurrentDirectory + @"\rpt\Grafico\" + Relatorio;

            if (File.Exists(caminho))
                return caminho;
            if (File.Exists(caminhoGrafico))
                return caminhoGrafico;
            return "";
        }

        private void ConfiguraParametrosReport(NfeDanfe nfeDanfe)
        {
            try
            {
                // Limits the report to the temporary rows of this lancamento and user, e.g.
                // lancamento 10 and user 7 give "{TMP_NFE_DANFE.CD_LANCAMENTO} = 10 AND
                // {TMP_NFE_DANFE.CD_USUARIO} = 7"; the same formula is set on both the data
                // definition and the report.
                _report.DataDefinition.RecordSelectionFormula = "{TMP_NFE_DANFE.CD_LANCAMENTO} = " + nfeDanfe.CodigoLancamento + " AND {TMP_NFE_DANFE.CD_USUARIO} = " + _codigoUsuario;
                _report.RecordSelectionFormula = "{TMP_NFE_DANFE.CD_LANCAMENTO} = " + nfeDanfe.CodigoLancamento + " AND {TMP_NFE_DANFE.CD_USUARIO} = " + _codigoUsuario;

                // Formula text must be a quoted string literal, so the company name is wrapped in
                // single quotes.
                _report.DataDefinition.FormulaFields["Nome_Empresa"].Text = "'" + _empresa.Descricao + "'";
                _report.DataDefinition.FormulaFields["Titulo_Relatorio"].Text = "'Relatório de RPS'";
            }
            catch (Exception)
            {

            }

        }

        private void ConfigurarReport(NfeDanfe nfeDanfe)
        {
            try
            {
                // SQL logon with the report server, database, user and password from ConexaoDados.
                _crDbConnection.IntegratedSecurity = false;
                _crDbConnection.ServerName = _conexaoDados.ServerNameRelatorio;
                _crDbConnection.DatabaseName = _conexaoDados.DataBaseRealatorio;
                _crDbConnection.UserID = _conexaoDados.UsuarioBanco;
                _crDbConnection.Password = _conexaoDados.SenhaBanco;

                ConfiguraParametrosReport(nfeDanfe);

                Database crDatabase = _report.Database;
                TableLogOnInfo LogOnInfo = new TableLogOnInfo();

                // Each Crystal table keeps its own logon information, so the shared connection is
                // applied to every table in turn.
                foreach (Table tabela in crDatabase.Tables)
                {
                    LogOnInfo = tabela.LogOnInfo;
                    LogOnInfo.ConnectionInfo = _crDbConnection;
                    tabela.ApplyLogOnInfo(LogOnInfo);
                }
            }
            finally
            {
            }
        }

        private void GerarRelatorioPdf(string nomeAnexo)
        {
            try
            {
                string fileName = _danfeRepositorio.DiretorioGeracao() + "\\" + nomeAnexo + ".pdf";

                _report.SetDatabaseLogon(_crDbConnection.UserID, _crDbConnection.Password, _crDbConnection.ServerName,
                                         _crDbConnection.DatabaseName);

                // An existing PDF of the same name is deleted before export.
                if (File.Exists(fileName))
                    File.Delete(fileName);

                _report.ExportToDisk(ExportFormatType.PortableDocFormat, fileName);
            }
            finally
            {
                // The report is closed whether the export succeeds or fails, so the next note
                // depends on ObterDadosEmpresaLayout setting FileName again.
                _report.Close();
            }
        }

        private void BuscarDatas()
        {
            // Reads the last generation date through its own DanfeRepositorio instance rather than
            // the shared field.
            var danfeRepositorio = new DanfeRepositorio();
            DateTime dataGeracaoArquivos = danfeRepositorio.DataGeracaoArquivos();

            // The end of the window keeps the current time, while the start is truncated to
            // midnight.
            _dataFinal = DateTime.Now;

            //Se a data de última geração estiver nula, programa pega como base o dia atual e o anterior
            if (dataGeracaoArquivos.ToString() != "01/01/0001 00:00:00")
                _dataInicial = dataGeracaoArquivos.Date;
            else
                _dataInicial = DateTime.Now.Date.AddDays(-1);
        }

        /// <summary>
        /// Runs the date window, the cleanup of this user's temporary rows, then sale notes and
        /// other notes in that order. An exception at any step ends the run without reaching the
        /// caller; the report is closed on both paths.
        /// </summary>
        public void GerarArquivosDanfe()
        {
            try
            {
                BuscarDatas();
                ExcluirRegistrosDanfeTabelaTemporaria();

                PopularDanfeNotaVendaTabelaTemporaria(_dataInicial, _dataFinal);
                PopularDanfeOutrasNotasTabelaTemporaria(_dataInicial, _dataFinal);
            }
            catch
            {
                _report.Close();
            }
            finally
            {
                _report.Close();
            }
        }

        private void ObterDadosEmpresaLayout(NfeDanfe nfeDanfe, bool notaVenda)
        {
            // Sale notes are looked up in TBL_NOTAS_FATURAMENTO by CD_LANCAMENTO, other notes in
            // TBL_NOTAS_EMITIDAS by CD_NOTA, both with the note's CodigoLancamento.
            _codigoEmpresa = notaVenda ? _danfeRepositorio.CodigoEmpresa("TBL_NOTAS_FATURAMENTO",
               string.Format("CD_LANCAMENTO = {0}",
                                                        nfeDanfe.CodigoLancamento))

                                       : _danfeRepositorio.CodigoEmpresa("TBL_NOTAS_EMITIDAS",
                                               string.Format("CD_NOTA = {0}",
                                                                                                        nfeDanfe.CodigoLancamento));
            _codigoFilial = notaVenda ? _danfeRepositorio.CodigoFilial("TBL_NOTAS_FATURAMENTO",
         string.Format("CD_LANCAMENTO = {0}",
                                                        nfeDanfe.CodigoLancamento))
                                       : _danfeRepositorio.CodigoFilial("TBL_NOTAS_EMITIDAS",
                                               string.Format("CD_NOTA = {0}",
                                                                                                        nfeDanfe.CodigoLancamento));

            // Company settings depend on the company and branch just read, so these two lookups
            // must stay before this line.
            _configuracaoEmpresa = _danfeRepositorio.ObterConfiguracoesEmpresa(_codigoEmpresa, _codigoFilial);
            _empresa = _danfeRepositorio.ObterEmpresa(_codigoEmpresa);
            // The layout is resolved with OrigemNota.NotaVenda for both kinds of note, so only the
            // portrait or landscape DANFE is chosen here.
            _report.FileName = BuscarRelatorio(ObterLayoutRelatorio(_configuracaoEmpresa.layoutDanfeRetrato, _configuracaoEmpresa.moduloSoftwareNota, OrigemNota.NotaVenda));
        }

        public void PopularDanfeNotaVendaTabelaTemporaria(DateTime dataInicial, DateTime dataFinal)
        {
            // Fetches the sale notes of this user in the window; each note goes through layout
            // loading, XML copy, recording and PDF export in that order.
            IEnumerable<NfeDanfe> nfes = _danfeRepositorio.ObterDadosDanfeNotaVenda(_codigoUsuario, dataInicial, dataFinal);

            nfes.ToList().ForEach(x =>
            {
                // variavel que conrem xml da nota gerado conforme layout.
                ObterDadosEmpresaLayout(x, true);
                // Notes without saved XML skip the file copy but are still recorded and exported.
                byte[] xmlSalvo = ObterXmlGerado(x.CodigoLancamento, OrigemNota.NotaVenda);

                if (xmlSalvo != null)
                    AnexarXmlLancamento(xmlSalvo, x.NumeroDocumento);

                // Recorded before AnexarDanfeLancamento, whose report selects TMP_NFE_DANFE rows
                // by this lancamento and user.
                _danfeRepositorio.GravarNfeDanfe(x);
                AnexarDanfeLancamento(x);

            });

            // A log entry is written only when the batch had at least one note and
            // ObterUltimaExportacaoEfetuada returns 0.
            if (nfes.ToList().Count() > 0 && ObterUltimaExportacaoEfetuada() == 0)
                _danfeRepositorio.GravarLogInsercao(CriarEntidadeLog());
        }

        public void PopularDanfeOutrasNotasTabelaTemporaria(DateTime dataInicial, DateTime dataFinal)
        {
            // Same flow as the sale notes, except the XML always comes from the other-notes store
            // and the observation text is built before recording.
            IEnumerable<NfeDanfe> nfes = _danfeRepositorio.ObterNfeDanfeOutrasNotas(_codigoUsuario, dataInicial, dataFinal);

            nfes.ToList().ForEach(x =>
            {
                // variavel que conrem xml da nota gerado conforme layout.
                ObterDadosEmpresaLayout(x, false);
                byte[] xmlSalvo = _danfeRepositorio.XmlSalvoOutrasNotas(x.CodigoLancamento);

                if (xmlSalvo != null)
                    AnexarXmlLancamento(xmlSalvo, x.NumeroDocumento);

                // Obs is filled before GravarNfeDanfe so the recorded note carries it.
                GerarObservacaoDanfeOutras(x);

                _danfeRepositorio.GravarNfeDanfe(x);
                AnexarDanfeLancamento(x);
            });

            if (nfes.ToList().Count() > 0 && ObterUltimaExportacaoEfetuada() == 0)
                _danfeRepositorio.GravarLogInsercao(CriarEntidadeLog());
        }
        /// <summary>
        /// Rebuilds Obs from scratch, so any earlier text is replaced and a note with both rates at
        /// zero gets an empty observation. Example: ValorProdutos 1000, ValorFunrural 20,
        /// AliquotaFunrural 2 and AliquotaSenar 0 give "Base Calculo Funrural: 1000 Vlr.Funrural:
        /// 20 Aliq Funrural: 2".
        /// </summary>
        public void GerarObservacaoDanfeOutras(NfeDanfe nfeDanfe)
        {
            StringBuilder strBuilder = new StringBuilder();

            if (nfeDanfe.AliquotaFunrural != 0)
            {
                strBuilder.Append(string.Format("Base Calculo Funrural: {0}", nfeDanfe.ValorProdutos));
                strBuilder.Append(string.Format(" Vlr.Funrural: {0}", nfeDanfe.ValorFunrural));
            }

            if (nfeDanfe.AliquotaFunrural != 0)
                strBuilder.Append(string.Format(" Aliq Funrural: {0}", nfeDanfe.AliquotaFunrural));

            // The Senar part reuses ValorProdutos as its base and keeps the "Base Calculo
            // Funrural" label.
            if (nfeDanfe.AliquotaSenar != 0)
                strBuilder.Append(string.Format(" Base Calculo Funrural: {0} Vlr.Senar: {1}", nfeDanfe.ValorProdutos, nfeDanfe.ValorSenar));

            if (nfeDanfe.AliquotaSenar != 0)
                strBuilder.Append(string.Format(" Aliq Senar: {0}", nfeDanfe.AliquotaSenar));

            nfeDanfe.Obs = strBuilder.ToString();
        }
        /// <summary>
        /// Only the export date is set on the log entry.
        /// </summary>
        private LogExportacaoArquivo CriarEntidadeLog()
        {
            LogExportacaoArquivo logExportacaoArquivo = new LogExportacaoArquivo();
            logExportacaoArquivo.DataExportacao  = DateTime.Now;
            return logExportacaoArquivo;
        }
        public int ObterUltimaExportacaoEfetuada()
        {
            return _danfeRepositorio.ObterUltimaExportacaoEfetuada();
        }
    }

}
