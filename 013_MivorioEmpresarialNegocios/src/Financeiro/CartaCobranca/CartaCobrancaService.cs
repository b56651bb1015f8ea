/*
 * Sends automatic collection emails for overdue receivable installments, one company at a time.
 * The constructor looks up the company once, and every later query filters by its code.
 * EnvioCartaCobrancaAutomatico only runs when the current hour and minute match the configured
 * time. It then walks each branch, checks that branch's financial and email settings, and fills a
 * single EnviarEmailDto with the sender and server data. Each title returned by
 * ObterTitulosEnvioCartaCobranca is then sent with a subject, a body built by CorpoEmail and the
 * client's address as recipient.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Administracao.Email;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Financeiro.CartaCobranca
{
    public class CartaCobrancaService
    {
        private readonly BancoContextoBase _contexto;
        private readonly IRepositorioBase _repositorio;
        private readonly Empresa _empresa;
        private readonly IEnvioEmailServico _envioEmailServico;

        public CartaCobrancaService(BancoContextoBase contexto, IRepositorioBase repositorio, string cpfCnpjCriptografado, IEnvioEmailServico envioEmailServico)
        {
            _contexto = contexto;
            _repositorio = repositorio;

            // Takes the first company whose stored CPF/CNPJ equals the given encrypted value;
            // every branch, config and title query below uses its Codigo.
            _empresa = _contexto.BuscarTodosRegistros<Empresa>(x => x.CnpjCpf == cpfCnpjCriptografado).FirstOrDefault();

            _envioEmailServico = envioEmailServico;
        }

        /// <summary>
        /// Método realiza o envio de emails automático para os clientes com relação a cobrança dos Títulos em aberto
        /// </summary>
        /// <returns></returns>
        public async Task<int> EnvioCartaCobrancaAutomatico()
        {
            // Só realiza o envio dos emails na hora e minuto definidos no parâmetro
            if (_contexto.BuscarTodosRegistros<ConfiguracoesPadraoSistema>().FirstOrDefault().HoraExecutarCartaCobranca is TimeSpan horaExecucao &&
                horaExecucao.Hours == DateTime.Now.TimeOfDay.Hours && horaExecucao.Minutes == DateTime.Now.TimeOfDay.Minutes &&
                (_contexto.BuscarTodosRegistros<Filial>(x => x.CodigoEmpresa == _empresa.Codigo)?.ToList() ?? new List<Filial>()) is var filiais && filiais is not null)
            {
                // Branches are handled independently, so a branch without the required settings is
                // skipped while the others still send.
                foreach (var filial in filiais)
                {
                    var configuracaoFinanceiro = _contexto.BuscarTodosRegistros<Mivorio.Empresarial.BD.Tabelas.Finaceiro.ConfiguracoesFinanceiro>(x => x.CodigoEmpresa == _empresa.Codigo && x.CodigoFilial == filial.Codigo).FirstOrDefault();

                    // A branch sends only when all of these hold: a financial config exists, it
                    // links an email config, and automatic collection is enabled. The linked email
                    // config also needs a sender address, an SMTP host and a port greater than
                    // zero.
                    if (configuracaoFinanceiro is not null && configuracaoFinanceiro.CodigoConfiguracaoEmail is not null && configuracaoFinanceiro.EmailCobrancaAutomatica &&
                        _contexto.BuscarTodosRegistros<ConfiguracaoEmail>(x => x.CodigoConfiguracao == configuracaoFinanceiro.CodigoConfiguracaoEmail).FirstOrDefault() is var configuracaoEmail && configuracaoEmail is not null && !string.IsNullOrWhiteSpace(configuracaoEmail.EmailCobranca) &&
                        (!string.IsNullOrWhiteSpace(configuracaoEmail.SmtpEmailCobranca) && configuracaoEmail is not null && configuracaoEmail.PortaEmailCobranca is not null && configuracaoEmail.PortaEmailCobranca > 0))
                    {
                        // Built once per branch and reused; Assunto, Corpo and Destinatario are
                        // overwritten before each send, which works because every send is awaited
                        // before the next title is processed.
                        EnviarEmailDto formEmailsAutomatico = new()
                        {
                            Remetente = configuracaoEmail.EmailCobranca,
                            NomeRemetente = _empresa.Nome,
                            Porta = (int)configuracaoEmail.PortaEmailCobranca,
                            Host = configuracaoEmail.SmtpEmailCobranca,
                            UsaSsl = configuracaoEmail.UsaSslEmailCobranca,
                            Copias = _envioEmailServico.CopiasEmail(configuracaoEmail.CopiaEmailCobranca, false),
                            Senha = configuracaoEmail.SenhaEmailCobranca
                        };

                        // DiasVencimentoCartaCobranca is a strict threshold: with 5, only
                        // installments whose NR_ATRASO is 6 or more are returned.
                        var titulos = ObterTitulosEnvioCartaCobranca(configuracaoFinanceiro.DiasVencimentoCartaCobranca, _empresa.Codigo, filial.Codigo);
                        foreach (var titulo in titulos)
                        {
                            // The query already drops null addresses, but empty or whitespace-only
                            // addresses still come back and are skipped here.
                            if (!string.IsNullOrWhiteSpace(titulo.EmailCliente))
                            {
                                formEmailsAutomatico.Assunto = $"Documento Nº: {titulo.NumeroDocumento} {configuracaoEmail.TituloEmailCobranca}";
                                formEmailsAutomatico.Corpo = CorpoEmail(titulo, configuracaoEmail);
                                formEmailsAutomatico.Destinatario = titulo.EmailCliente;

                                // Any exception from the send is not caught, so it leaves the
                                // method and the remaining titles and branches are not processed.
                                await _envioEmailServico.EnviarEmailAsync(formEmailsAutomatico);
                            }
                        }
                    }
                }
            }
            else
            {
                return 0;
            }

            // Returns the day of the month, for example 15 on the 15th, whenever the time matched,
            // even if nothing was sent; 0 means the minute did not match. No state is kept, so
            // another call within the same minute sends again.
            return DateTime.Now.Day;
        }

        /// <summary>
        /// Metodo ficará responsável por criar o corpo do e-mail a partir da configuração de cobrança da empresa cadastrada
        /// </summary>
        /// <param name="titulo"></param>
        /// <param name="configuracaoEmail"></param>
        /// <returns></returns>
        private string CorpoEmail(CartaCobrancaAutomatica titulo, ConfiguracaoEmail configuracaoEmail)
        {
            // Builds an HTML body with <br> line breaks. The header is added only when it is not
            // blank, and the footer is appended as stored.
            StringBuilder corpoEmail = new();

            if (!string.IsNullOrWhiteSpace(configuracaoEmail.CabecalhoEmailCobranca))
            {
                corpoEmail.AppendLine(configuracaoEmail.CabecalhoEmailCobranca + "<br><br>");
            }

            corpoEmail.AppendLine($"Documento Nº: {titulo.NumeroDocumento}<br>");
            // The due date is written as two-digit day, two-digit month and four-digit year,
            // separated by slashes.
            corpoEmail.AppendLine($"Parcela: {titulo.NumeroParcela} - Data Vencimento: {titulo.DataVencimento.ToString("dd/MM/yyyy")}<br>");
            corpoEmail.AppendLine($"Obs: Se no recebimento deste aviso seus débitos já estiverem quitados, favor desconsiderar. Desde já agradecemos sua compreensão.<br><br>");
            corpoEmail.AppendLine(configuracaoEmail.RodapeEmailCobranca);

            return corpoEmail.ToString();
        }

        /// <summary>
        /// Método para listar as parcelas, onde os dados de vencimentos tem a diferença de dias do parâmetro Dias Vencimento Carta Cobrança
        /// </summary>
        /// <param name="diasVencimento"></param>
        /// <returns></returns>
        private List<CartaCobrancaAutomatica> ObterTitulosEnvioCartaCobranca(int diasVencimento, int codigoEmpresa, int codigoFilial)
        {
            // Returns one row per title, holding its overdue installment, its balance, its days
            // late and the client's collection email.
            StringBuilder sql = new();
            sql.AppendLine("SELECT TITULO.NR_DOCUMENTO As NumeroDocumento,");
            sql.AppendLine("       PARCELA.NR_PARCELA As NumeroParcela,");
            sql.AppendLine("       PARCELA.DT_VENCIMENTO As DataVencimento,");
            sql.AppendLine("       PARCELA.VL_SALDO As ValorSaldo,");
            sql.AppendLine("       PARCELA.NR_ATRASO As DiasAtraso,");
            sql.AppendLine("       CLIENTE.DS_EMAIL_COBRANCA As EmailCliente");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS PARCELA");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER TITULO ON PARCELA.CD_LANCAMENTO=TITULO.CD_LANCAMENTO");
            sql.AppendLine("LEFT JOIN TBL_ENTIDADES CLIENTE ON TITULO.CD_CLIENTE=CLIENTE.CD_ENTIDADE");
            sql.AppendLine($"WHERE PARCELA.VL_SALDO > 0 AND PARCELA.NR_ATRASO > {diasVencimento} AND TITULO.CD_EMPRESA = {codigoEmpresa} AND TITULO.CD_FILIAL = {codigoFilial}");
            // Because this filters on a client column, titles with no matching client are removed
            // even though the join is LEFT.
            sql.AppendLine(" AND CLIENTE.DS_EMAIL_COBRANCA IS NOT NULL");
            // Keeps only the lowest-numbered installment per title that is still open and past the
            // threshold. For example, if installments 2 and 3 both qualify, only 2 is returned, so
            // each title yields a single email.
            sql.AppendLine(" AND PARCELA.NR_PARCELA = (SELECT MIN(AUXILIAR.NR_PARCELA) FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS AUXILIAR");
            sql.AppendLine($"                           WHERE AUXILIAR.CD_LANCAMENTO = PARCELA.CD_LANCAMENTO AND AUXILIAR.VL_SALDO > 0 AND AUXILIAR.NR_ATRASO > {diasVencimento})");

            // Rows are mapped to CartaCobrancaAutomatica through the column aliases in the SELECT.
            return _repositorio.BuscarTodosPorQuery<CartaCobrancaAutomatica>(sql.ToString()).ToList();
        }
    }
}
