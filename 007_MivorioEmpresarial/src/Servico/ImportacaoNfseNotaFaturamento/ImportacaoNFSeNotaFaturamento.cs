/*
 * Turns rows read from NFS-e files into billing notes. ObterListaNfseImportar gets a reader for
 * the city's configured import module, then filters and sorts the rows. It groups adjacent rows
 * that share document number, client CPF/CNPJ and series into one header, with one service item
 * per row, and looks up each header's client by CPF/CNPJ. GerarNotasFaturamento then uses one
 * repository to insert each header and its items and to run the tax and total stored procedures.
 * The insert statements come from dictionaries that map column names to values already written as
 * SQL literals (quoted text, NULL, GETDATE()).
 */
using nMivorio.Utils;
using nMivorio.Utils.Extensions;
using Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.ImportacaoNfseNotaFaturamento
{
    /// <summary>
    /// Holds no fields. Methods that write notes take the caller's RepositorioBase, while the
    /// lookup methods open their own repository and dispose of it in a finally block.
    /// </summary>
    public class ImportacaoNFSeNotaFaturamento
    {
        #region Métodos privados

        /// <summary>
        /// Runs the item tax procedure for one inserted service row. It uses the caller's
        /// repository, so it works on the same repository that GerarNotasFaturamento rolls back
        /// when a later step fails.
        /// </summary>
        private void CalcularImpostosItemNotaFaturamento(RepositorioBase repositorio, DadosImportacaoNfse dadosImportacao, int codigoNota, int codigoItem)
        {
            try
            {
                string script = "SP_CALCULA_IMPOSTOS_NOTAS_FATURAMENTO";
                dynamic parametros = new Dapper.DynamicParameters();
                // CD_LANCAMENTO and CD_ITEM must match the values just inserted into
                // TBL_NOTAS_FATURAMENTO_SERVICOS, or the procedure works on a different row.
                parametros.Add("@CD_LANCAMENTO", codigoNota);
                parametros.Add("@CD_ITEM", codigoItem);
                parametros.Add("@CD_CME", dadosImportacao.CodigoNaturezaEstoque);
                parametros.Add("@CD_MATERIAL", dadosImportacao.CodigoServico);

                repositorio.ExecutarProcedure(script, parametros);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows with the original stack trace, and the catch in
                // GerarNotasFaturamento then turns it into its generic message.
                throw;
            }
        }

        /// <summary>
        /// Runs once per note, after all of that note's items and their taxes are written, so the
        /// procedure sees every service row of the note.
        /// </summary>
        private void CalcularTotalNotaFaturamento(RepositorioBase repositorio, int codigoNota)
        {
            try
            {
                string script = "SP_TOTAL_NOTAS_FATURAMENTO";
                dynamic parametros = new Dapper.DynamicParameters();
                parametros.Add("@CD_LANCAMENTO", codigoNota);

                repositorio.ExecutarProcedure(script, parametros);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the header's client code and name from TBL_ENTIDADES. When no entity matches, it
        /// sets code 0 and puts the file's address data into DadosCadastrarCliente. It can also
        /// shorten nfse.CpfCnpjCliente, and that change lasts beyond this call.
        /// </summary>
        private void CarregarDadosCliente(ArquivoImportacaoNfse nfse, NfseImportacao nfseCabecalho)
        {
            RepositorioBase repositorio = new RepositorioBase();

            // The query is only built when a CPF/CNPJ is present. For "0" or an empty value,
            // BuscarPorQuery receives an empty string.
            StringBuilder strBuilder = new StringBuilder();

            // Pega os dados do cliente de acordo com o arquivo importado
            if (nfse.CpfCnpjCliente.ToString() != "0" && nfse.CpfCnpjCliente.ToString() != "")
            {
                // Type "1" is the type that ObterListaNfseImportar does not flag as CNPJ. Example:
                // "000.123.456/7890-12" strips to "00012345678901", starts with "000", and
                // Substring(3, 11) gives "12345678901". This runs outside the try block, so a
                // stripped value shorter than 14 characters throws ArgumentOutOfRangeException to
                // the caller without the wrapper message.
                if (nfse.TipoCpfCnpj == "1" && nfse.CpfCnpjCliente.ToString().Replace(".", "").Replace("/", "").Replace("-", "").Substring(0, 3) == "000") // Necessário para aparecer o Cnpj porque a última nota de Campina tinha um Cnpj válido, mas que começava com 000
                {
                    // The shortened value replaces nfse.CpfCnpjCliente itself, so the header's
                    // CpfCnpjCliente, assigned after this call, gets it. The caller's
                    // cpfClienteAnterior was captured before this call and keeps the raw value,
                    // which keeps the grouping comparison consistent with the raw values of the
                    // next rows.
                    nfse.CpfCnpjCliente = nfse.CpfCnpjCliente.ToString().Replace(".", "").Replace("/", "").Replace("-", "").Substring(3, 11);
                }
                
                strBuilder.Append("SELECT CD_ENTIDADE AS CodigoCliente, DS_ENTIDADE AS NomeCliente ");
                strBuilder.Append("  FROM TBL_ENTIDADES ");
                // Compares the stored value with punctuation removed against the file value, and
                // also matches the stored value verbatim. Single quotes are doubled so the value
                // stays inside the SQL literal.
                strBuilder.Append(string.Format("WHERE REPLACE(REPLACE(REPLACE(NR_CPFCNPJ, '.', ''), '/', ''), '-', '') = '{0}' ", nfse.CpfCnpjCliente.Replace("'", "''")));
                strBuilder.Append(string.Format("   OR NR_CPFCNPJ = '{0}'", nfse.CpfCnpjCliente.Replace("'", "''")));
            }

            try
            {
                // A null result is treated as no matching entity. Otherwise the aliases
                // CodigoCliente and NomeCliente are read from the returned row.
                dynamic dadosCliente = repositorio.BuscarPorQuery(strBuilder.ToString());

                if (dadosCliente == null) // Se não encontrar algum fornecedor com o CPF/CNPJ informado, preenche dados para criar um novo
                {
                    NfseImportacaoCliente nfseCliente = new NfseImportacaoCliente();
                    string inscricaoMunicipal = "";
                    // "^[0-9]+$" needs at least one digit, so an empty string fails it.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]+$");
                    // Example: "12.345-678" becomes "12345678", which is all digits and is kept at
                    // the Cep assignment. Anything that still has other characters is replaced by
                    // "".
                    string cep = nfse.CepCliente.Replace(".", "").Replace("-", "");

                    // The municipal registration is kept only when it is digits only and greater
                    // than zero. For example, "000" parses to 0 and leaves the field empty. A
                    // digit string too large for Int64 makes Parse throw, which ends in the catch
                    // below.
                    if (nfse.InscricaoMunicipal != null && regex.IsMatch(nfse.InscricaoMunicipal) && Int64.Parse(nfse.InscricaoMunicipal) > 0)
                    {
                        inscricaoMunicipal = nfse.InscricaoMunicipal;
                    }

                    nfseCliente.Bairro = nfse.BairroCliente;
                    nfseCliente.Cep = regex.IsMatch(cep) ? cep : "";
                    nfseCliente.Complemento = nfse.ComplementoCliente;
                    nfseCliente.CpfCnpj = nfse.CpfCnpjCliente;
                    nfseCliente.Email = nfse.EmailCliente;
                    nfseCliente.Endereco = nfse.EnderecoCliente;
                    nfseCliente.EnderecoNumero = nfse.NumeroCliente;
                    nfseCliente.InscricaoMunicipal = inscricaoMunicipal;

                    // Code 0 marks a client that does not yet exist. DadosCadastrarCliente carries
                    // what is needed to register it.
                    nfseCabecalho.CodigoCliente = 0;
                    nfseCabecalho.NomeCliente = nfse.NomeCliente;
                    nfseCabecalho.DadosCadastrarCliente = nfseCliente;
                }
                else 
                { 
                    nfseCabecalho.CodigoCliente = dadosCliente.CodigoCliente;
                    nfseCabecalho.NomeCliente = dadosCliente.NomeCliente;
                }
            }
            catch (Exception ex)
            {
                // The original exception is not attached, so the caller receives only this
                // message.
                throw new Exception("Erro ao carregar os dados do cliente da NFS-e");
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Inserts one service row per item of a note and then computes that row's taxes, in list
        /// order.
        /// </summary>
        private void GerarNotaFaturamentoItens(RepositorioBase repositorio, List<NfseImportacaoItem> nfseItens, DadosImportacaoNfse dadosImportacao, int codigoNota, int codigoCliente, int moduloImportacao)
        {
            // Percorre os itens da nota
            foreach (NfseImportacaoItem item in nfseItens)
            {
                if (string.IsNullOrWhiteSpace(item.DataEmissaoItem))
                {
                    item.DataEmissaoItem = DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
                }

                // For the BancoDados module, no client-specific mapping is looked up and null is
                // passed, so the default service from dadosImportacao is used. For other modules,
                // null also results when the client has no mapping for the file's service code.
                dynamic dadosServicoCliente = moduloImportacao != (int)Enumerador.ModuloImportacaoNfse.BancoDados ? repositorio.BuscarPorQuery(ObterConsultaPorServico(codigoCliente, item.CodigoServicoArquivo)): null;

                // The next item number is the current row count plus one. For example, with 2 rows
                // already stored for the note, the new item is 3. This relies on item numbers
                // being 1..n with no gaps.
                int codigoItem = repositorio.BuscarPorQuery<int>($"SELECT COUNT(CD_ITEM) FROM TBL_NOTAS_FATURAMENTO_SERVICOS WHERE CD_LANCAMENTO = {codigoNota}");

                // The pre-increment stores the new number in codigoItem, so the insert and the tax
                // procedure below use the same item number.
                var sql = GerarScriptInsercaoNotaFaturamentoServico(codigoNota, ++codigoItem, dadosImportacao, item, codigoCliente, dadosServicoCliente);

                repositorio.Query(sql);

                CalcularImpostosItemNotaFaturamento(repositorio, dadosImportacao, codigoNota, codigoItem);
            }
        }

        /// <summary>
        /// Builds the INSERT for one TBL_NOTAS_FATURAMENTO_SERVICOS row. Every value in the
        /// dictionary is already SQL text or a number, because GerarScriptSqlInsercao joins the
        /// values as they are.
        /// </summary>
        private string GerarScriptInsercaoNotaFaturamentoServico(int codigoNota, int codigoItem, DadosImportacaoNfse dadosImportacao, NfseImportacaoItem item, int codigoCliente, dynamic dadosServicoCliente)
        {
            var campos = new Dictionary<string, dynamic>();

            // With a client mapping, CD_SERVICO is turned into text and then into an integer
            // through GetInteger. Without one, the default service code from the import settings
            // is used.
            var codigoServico = dadosServicoCliente == null ? dadosImportacao.CodigoServico : ((string)string.Format("{0}", dadosServicoCliente.CD_SERVICO)).GetInteger();

            var descricaoServico = dadosServicoCliente == null ? dadosImportacao.DescricaoServico : string.Format("{0}", dadosServicoCliente.DS_MATERIAL);

            var observacao = item.Observacao ?? "";
            // Caps the observation at 2000 characters, so 2500 characters become the first 2000.
            // Quotes are doubled afterwards by FormatarTexto, and since doubled quotes store as
            // single ones, the stored text stays within 2000 characters.
            observacao = (observacao.Length > 2000) ? observacao.Substring(0, 2000) : observacao;

            var valorUnitario = ((decimal)item.ValorUnitario).ToMoedaUniversal(4);
            // Total equals unit value because the quantity is always 1 (NR_QUANTIDADE below).
            var valorTotal = ((decimal)item.ValorUnitario).ToMoedaUniversal(4);

            campos.Add("CD_LANCAMENTO", codigoNota);
            campos.Add("CD_ITEM", codigoItem);
            campos.Add("CD_CME", dadosImportacao.CodigoNaturezaEstoque);
            campos.Add("CD_SERVICO", codigoServico);
            campos.Add("CD_VENDEDOR", codigoCliente);
            campos.Add("CD_USUARIO", dadosImportacao.CodigoUsuario);
            campos.Add("CD_USUARIOAT", dadosImportacao.CodigoUsuario);
            campos.Add("DS_CME", FormatarTexto(dadosImportacao.DescricaoNaturezaEstoque));
            campos.Add("DS_SERVICO", FormatarTexto(descricaoServico));
            // Text constants carry their own quotes, since values go into the VALUES list as they
            // are written.
            campos.Add("DS_UNIDADE", "'UN'");
            campos.Add("DS_NATUREZA", FormatarTexto(dadosImportacao.DescricaoNaturezaEstoque));
            // The string "NULL" becomes an SQL NULL, not the text NULL.
            campos.Add("DS_CFOP", "NULL");
            campos.Add("DS_INFO_ADICIONAL_NFE", FormatarTexto(observacao));
            campos.Add("NR_QUANTIDADE", 1);
            campos.Add("VL_UNITARIO", valorUnitario);
            campos.Add("VL_TOTAL", valorTotal);
            campos.Add("VL_BASE_ISS", valorTotal);
            // The ISS rate and value come from the item's retained-tax data, so item.DadosRetidos
            // must not be null.
            campos.Add("AL_ISS", ((decimal)item.DadosRetidos.AliquotaISS).ToMoedaUniversal(4));
            campos.Add("VL_ISS", ((decimal)item.DadosRetidos.ValorISS).ToMoedaUniversal(4));
            // GETDATE() is written unquoted, so the database server sets the timestamp.
            campos.Add("DT_CADASTRO", "GETDATE()");
            campos.Add("DT_ATUALIZACAO", "GETDATE()");

            // Dictionary.Add throws ArgumentException on a repeated key, so the columns these two
            // helpers add must not repeat any column added above. They currently do not.
            GerarCamposZeradosServicoFaturamento(campos);

            GerarCamposReformaTributaria(campos, item);

            return GerarScriptSqlInsercao("TBL_NOTAS_FATURAMENTO_SERVICOS", campos);
        }

        /// <summary>
        /// Fills the remaining item columns with 0 or SQL NULL, so the INSERT names an explicit
        /// value for each of them.
        /// </summary>
        private void GerarCamposZeradosServicoFaturamento(Dictionary<string, dynamic> campos)
        {
            campos.Add("AL_PIS", 0);
            campos.Add("AL_COFINS", 0);
            campos.Add("VL_PIS", 0);
            campos.Add("VL_COFINS", 0);
            campos.Add("VL_COMISSAO", 0);
            campos.Add("PR_COMISSAO", 0);
            campos.Add("VL_INSS", 0);
            campos.Add("VL_ISS_RETIDO", 0);
            campos.Add("VL_IRRF", 0);
            campos.Add("AL_IRRF", 0);
            campos.Add("AL_INSS", 0);
            campos.Add("AL_CSLL", 0);
            campos.Add("VL_CSLL", 0);
            campos.Add("VL_INSS_RETIDO", 0);
            campos.Add("VL_CSLL_RETIDO", 0);
            campos.Add("VL_PIS_RETIDO", 0);
            campos.Add("VL_COFINS_RETIDO", 0);
            campos.Add("VL_IRRF_RETIDO", 0);
            campos.Add("VL_BASE_PIS", 0);
            campos.Add("VL_BASE_COFINS", 0);
            campos.Add("VL_BASE_IRRF", 0);
            campos.Add("VL_BASE_CSLL", 0);
            campos.Add("VL_BASE_INSS", 0);
            campos.Add("DS_CODIGO_LISTA", "NULL");
            campos.Add("DS_SERVICO_LISTA", "NULL");
            campos.Add("NR_PERCENTUAL_RED_ISS", 0);
            campos.Add("VL_REDUCAO_ALIMENTACAO", 0);
            campos.Add("VL_REDUCAO_TRANSPORTE", 0);
            campos.Add("VL_REDUCAO_SUBCONTRATADO", 0);
            campos.Add("VL_REDUCAO_ASSISTENCIAMEDICA", 0);
            campos.Add("VL_REDUCAO_MATERIAIS", 0);
            campos.Add("CD_CENTRO_CUSTO", "NULL");
            campos.Add("CD_CONTA_GERENCIAL", "NULL");
            campos.Add("VL_DESCONTO_RATEADO", 0);
            campos.Add("NR_ITEM_ORDEM_COMPRA", "NULL");
            campos.Add("CD_TABELA_PRECO", "NULL");
            campos.Add("PR_DESCONTO_ITEM", 0);
            campos.Add("VL_DESCONTO_ITEM", 0);
            campos.Add("VL_CUSTO_OS", 0);
            campos.Add("VL_PIS_TOTAL_NF", 0);
            campos.Add("VL_COFINS_TOTAL_NF", 0);
            campos.Add("VL_DESCONTO_RETENCOES", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF", 0);
            campos.Add("VL_TRIBUTOS_NF", 0);
            campos.Add("CD_VENDEDOR_INDICADOR", "NULL");
            campos.Add("VL_AJUSTE_IRRF_RETIDO", 0);
            campos.Add("VL_AJUSTE_INSS_RETIDO", 0);
            campos.Add("VL_AJUSTE_ISS_RETIDO", 0);
            campos.Add("VL_AJUSTE_COFINS_RETIDO", 0);
            campos.Add("VL_AJUSTE_PIS_RETIDO", 0);
            campos.Add("VL_AJUSTE_CSLL_RETIDO", 0);
            campos.Add("VL_AJUSTE_BASE_ISS", 0);
            campos.Add("VL_AJUSTE_BASE_IRRF", 0);
            campos.Add("VL_AJUSTE_BASE_CSLL", 0);
            campos.Add("VL_AJUSTE_BASE_INSS", 0);
            campos.Add("VL_AJUSTE_ISS", 0);
            campos.Add("VL_AJUSTE_INSS", 0);
            campos.Add("VL_AJUSTE_IRRF", 0);
            campos.Add("CD_OBRA", "NULL");
            campos.Add("VL_IRRF_RETIDO_CALCULADO", 0);
            campos.Add("CD_NOME_PROMOCAO", "NULL");
            campos.Add("DT_INICIO_PROMOCAO", "NULL");
            campos.Add("DT_FIM_PROMOCAO", "NULL");
            campos.Add("DS_MOTIVO_VL_UNITARIO", "NULL");
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL", 0);
            campos.Add("VL_TRIBUTOS_NF_FEDERAL", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL", 0);
            campos.Add("VL_TRIBUTOS_NF_ESTADUAL", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL", 0);
            campos.Add("VL_TRIBUTOS_NF_MUNICIPAL", 0);
            campos.Add("VL_PIS_COFINS_CSLL_RETIDO", 0);
            campos.Add("VL_SOMATORIO_PIS_COFINS_CSLL", 0);
            campos.Add("VL_UNITARIO_MOEDA", 0);
            campos.Add("VL_TOTAL_MOEDA", 0);
            campos.Add("CD_USUARIO_AUTORIZOU_DESCONTO", "NULL");
            campos.Add("CD_SERVICO_CONTRATO_EMPRESARIAL_3", "NULL");
            campos.Add("CD_TABELA_CONTABIL", "NULL");
            campos.Add("VL_OUTRAS_RETENCOES", 0);
            campos.Add("CD_ID_ORDEM", "NULL");
        }

        /// <summary>
        /// Copies the item's IBS/CBS data into the service row. Codes go through FormatarTexto, and
        /// rates and values go through ToMoedaUniversal(4). item.DadosIbsCbs must not be null.
        /// </summary>
        private void GerarCamposReformaTributaria(Dictionary<string, dynamic> campos, NfseImportacaoItem item)
        {
            campos.Add("CD_CST_IBS_CBS", FormatarTexto(item.DadosIbsCbs.CodigoCstIbsCbs));
            campos.Add("CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS", FormatarTexto(item.DadosIbsCbs.CodigoClassificacaoTributariaIbsCbs));
            campos.Add("AL_IBS_MUNICIPAL", item.DadosIbsCbs.AliquotaIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("AL_DIFERIMENTO_IBS_MUNICIPAL", item.DadosIbsCbs.AliquotaDiferimentoIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("AL_EFETIVA_IBS_MUNICIPAL", item.DadosIbsCbs.AliquotaEfetivaIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("AL_REDUCAO_IBS_MUNICIPAL", item.DadosIbsCbs.AliquotaReducaoIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("AL_IBS_MUNICIPAL_REGULAR", item.DadosIbsCbs.AliquotaRegularIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("VL_BASE_IBS_MUNICIPAL", item.DadosIbsCbs.ValorBaseIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("VL_IBS_MUNICIPAL", item.DadosIbsCbs.ValorIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("VL_DIFERIMENTO_IBS_MUNICIPAL", item.DadosIbsCbs.ValorDiferimentoIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("VL_IBS_MUNICIPAL_REGULAR", item.DadosIbsCbs.ValorRegularIbsMunicipal.ToMoedaUniversal(4));
            campos.Add("AL_IBS_ESTADUAL", item.DadosIbsCbs.AliquotaIbsEstadual.ToMoedaUniversal(4));
            campos.Add("AL_DIFERIMENTO_IBS_ESTADUAL", item.DadosIbsCbs.AliquotaDiferimentoIbsEstadual.ToMoedaUniversal(4));
            campos.Add("AL_EFETIVA_IBS_ESTADUAL", item.DadosIbsCbs.AliquotaEfetivaIbsEstadual.ToMoedaUniversal(4));
            campos.Add("AL_REDUCAO_IBS_ESTADUAL", item.DadosIbsCbs.AliquotaReducaoIbsEstadual.ToMoedaUniversal(4));
            campos.Add("AL_IBS_ESTADUAL_REGULAR", item.DadosIbsCbs.AliquotaRegularIbsEstadual.ToMoedaUniversal(4));
            campos.Add("VL_BASE_IBS_ESTADUAL", item.DadosIbsCbs.ValorBaseIbsEstadual.ToMoedaUniversal(4));
            campos.Add("VL_IBS_ESTADUAL", item.DadosIbsCbs.ValorIbsEstadual.ToMoedaUniversal(4));
            campos.Add("VL_DIFERIMENTO_IBS_ESTADUAL", item.DadosIbsCbs.ValorDiferimentoIbsEstadual.ToMoedaUniversal(4));
            campos.Add("VL_IBS_ESTADUAL_REGULAR", item.DadosIbsCbs.ValorRegularIbsEstadual.ToMoedaUniversal(4));
            campos.Add("AL_CBS", item.DadosIbsCbs.AliquotaCbs.ToMoedaUniversal(4));
            campos.Add("AL_DIFERIMENTO_CBS", item.DadosIbsCbs.AliquotaDiferimentoCbs.ToMoedaUniversal(4));
            campos.Add("AL_EFETIVA_CBS", item.DadosIbsCbs.AliquotaEfetivaCbs.ToMoedaUniversal(4));
            campos.Add("AL_REDUCAO_CBS", item.DadosIbsCbs.AliquotaReducaoCbs.ToMoedaUniversal(4));
            campos.Add("AL_CBS_REGULAR", item.DadosIbsCbs.AliquotaRegularCbs.ToMoedaUniversal(4));
            campos.Add("VL_BASE_CBS", item.DadosIbsCbs.ValorBaseCbs.ToMoedaUniversal(4));
            campos.Add("VL_CBS", item.DadosIbsCbs.ValorCbs.ToMoedaUniversal(4));
            campos.Add("VL_DIFERIMENTO_CBS", item.DadosIbsCbs.ValorDiferimentoCbs.ToMoedaUniversal(4));
            campos.Add("VL_CBS_REGULAR", item.DadosIbsCbs.ValorRegularCbs.ToMoedaUniversal(4));
        }

        /// <summary>
        /// Dictionary.Keys and Dictionary.Values enumerate in matching order, so each value lines
        /// up with its column. Example: {CD_ITEM: 3, DS_UNIDADE: "'UN'"} gives "INSERT INTO T
        /// (CD_ITEM, DS_UNIDADE) VALUES (3, 'UN')". Trailing spaces in column names are trimmed.
        /// </summary>
        private string GerarScriptSqlInsercao(string tabelaDestino, Dictionary<string, dynamic> campos)
        {
            var script = string.Format("INSERT INTO {0} ({1}) VALUES ({2})",
                tabelaDestino,
                string.Join(", ", campos.Keys.Select(x => x.TrimEnd())),
                string.Join(", ", campos.Values)
            );

            return script;
        }

        /// <summary>
        /// Null, empty or whitespace text becomes SQL NULL. Anything else is wrapped in single
        /// quotes with inner quotes doubled, so O'Brien becomes 'O''Brien'.
        /// </summary>
        private string FormatarTexto(string valorEntrada)
        {
            return string.IsNullOrWhiteSpace(valorEntrada) ? "NULL" : string.Format("'{0}'", valorEntrada.Replace("'", "''"));
        }

        private string FormatarDouble(double valorEntrada)
        {
            return valorEntrada.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds the lookup of the client's own service code, joined to materials flagged
        /// X_SERVICO = 1. It returns CD_SERVICO and DS_MATERIAL, which
        /// GerarScriptInsercaoNotaFaturamentoServico reads by those names. A null file code is
        /// searched as an empty string.
        /// </summary>
        private string ObterConsultaPorServico(int codigoCliente, string codigoServicoArquivo)
        {
            StringBuilder strConsulta = new StringBuilder();

            strConsulta.AppendLine("SELECT TBL_SERVICO_Cliente.CD_SERVICO, ");
            strConsulta.AppendLine("       TBL_MATERIAIS.DS_MATERIAL");
            strConsulta.AppendLine("FROM TBL_SERVICO_Cliente");
            strConsulta.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_SERVICO_Cliente.CD_SERVICO AND TBL_MATERIAIS.X_SERVICO = 1");
            strConsulta.AppendLine($"WHERE TBL_SERVICO_Cliente.CD_Cliente = '{codigoCliente}'");
            strConsulta.AppendLine($"  AND TBL_SERVICO_Cliente.CD_SERVICO_Cliente = '{(codigoServicoArquivo ?? "").Replace("'", "''")}'");

            return strConsulta.ToString();
        }

        /// <summary>
        /// A new header starts on the first row, or when the client CPF/CNPJ, document number or
        /// series differs from the current header. This only groups correctly because
        /// ObterListaNfseImportarOrdenada sorts by those same fields, which puts the rows of one
        /// note next to each other. The null check comes first, so the Documento and Serie
        /// comparisons never run on a null header.
        /// </summary>
        private bool IsAdicionarNovoCabecalho(ArquivoImportacaoNfse nfse, NfseImportacao nfseCabecalho, string cpfClienteAnterior)
        {
            return (nfseCabecalho == null || !cpfClienteAnterior.Equals(nfse.CpfCnpjCliente) || !nfseCabecalho.Documento.Equals(nfse.NumeroDocumento) || !nfseCabecalho.Serie.Equals(nfse.Serie));
        }

        /// <summary>
        /// Chooses the file reader from the city's import module. Only NFSeNacional and NFSeIPM
        /// have readers, and any other value, including BancoDados, throws.
        /// </summary>
        private LeitorArquivoImportacaoNfseContexto ObterLeitorArquivoImportacaoNfseContexto(int codigoCidade, int codigoLayout)
        {
            var moduloImportacao = ObterModuloImportacaoNfse(codigoCidade);

            switch (moduloImportacao)
            {
                case (Enumerador.ModuloImportacaoNfse.NFSeNacional):
                    return new LeitorArquivoImportacaoNfseContexto(new LeitorArquivoImportacaoNfseNacional());
                case (Enumerador.ModuloImportacaoNfse.NFSeIPM):
                    return new LeitorArquivoImportacaoNfseContexto(new LeitorArquivoImportacaoNfseIpm());
                default:
                    throw new Exception("Módulo não habilitado para o município");
            }
        }

        /// <summary>
        /// Drops rows for which IsImportarNfse is false. It sorts by document, CPF/CNPJ and series
        /// so that rows of the same note are adjacent, which the grouping loop in
        /// ObterListaNfseImportar depends on.
        /// </summary>
        private IList<ArquivoImportacaoNfse> ObterListaNfseImportarOrdenada(int codigoCidade, string arquivoDiretorio, int codigoLayout)
        {
            var listaArquivoImportacaoNfse = ObterLeitorArquivoImportacaoNfseContexto(codigoCidade, codigoLayout).ObterListaNfseImportar(arquivoDiretorio, codigoLayout);

            return listaArquivoImportacaoNfse
                .Where(n => n.IsImportarNfse())
                .OrderBy(n => n.NumeroDocumento)
                .ThenBy(n => n.CpfCnpjCliente)
                .ThenBy(n => n.Serie)
                .ToArray();
        }

        /// <summary>
        /// Reads the city's NFS-e import module and maps the column straight to the enum. Errors
        /// are replaced by a generic message, and the repository is disposed in every case.
        /// </summary>
        private ModuloImportacaoNfse ObterModuloImportacaoNfse(int codigoCidade)
        {
            RepositorioBase repositorio = new RepositorioBase();

            var strConsulta = $"SELECT CD_MODULO_NFSE_IMPORTACAO FROM TBL_ENDERECO_CIDADES WHERE CD_CIDADE = { codigoCidade }";

            try
            {
                dynamic modulo = repositorio.BuscarPorQuery<ModuloImportacaoNfse>(strConsulta);

                return modulo;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar o módulo de importação de NFS-e");
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Sets fixed defaults for the header columns not taken from the file. Most are 0, some
        /// have fixed codes, and the two NR_TIPO_FOMENTO columns get an empty quoted string instead
        /// of NULL.
        /// </summary>
        private void GerarCamposZeradosCabecalhoFaturamento(Dictionary<string, dynamic> campos)
        { 
            campos.Add("CD_FRETE", 9);
            campos.Add("CD_STATUS", 2);
            campos.Add("CD_STATUS_NFE", 2);
            campos.Add("CD_STATUS_NFSE", 2);
            campos.Add("CD_ORIGEM_DADOS", 0);
            campos.Add("CD_SINTEGRA", 99);
            campos.Add("CD_STATUS_INTEGRACAO_MIVORIO", 0);
            campos.Add("NR_PARCELAS", 1);
            campos.Add("NR_QUANTIDADE", 1);
            campos.Add("NR_PESO_BRUTO", 0);
            campos.Add("NR_PESO_LIQUIDO", 0);
            campos.Add("VL_FRETE", 0);
            campos.Add("VL_SEGURO", 0);
            campos.Add("VL_OUTRAS", 0);
            campos.Add("VL_DESCONTO", 0);
            campos.Add("VL_PRODUTOS", 0);
            campos.Add("VL_BASE_ICMS", 0);
            campos.Add("VL_BASE_ICMS_SUBST", 0);
            campos.Add("VL_BASE_IPI", 0);
            campos.Add("VL_ICMS", 0);
            campos.Add("VL_ICMS_SUBST", 0);
            campos.Add("VL_IPI", 0);
            campos.Add("VL_DESCONTO_ITENS", 0);
            campos.Add("VL_IRRF", 0);
            campos.Add("NR_FINALIDADE_NFE", 1);
            campos.Add("NR_TIPO_NFE", 1);
            campos.Add("VL_PRE_EMPREGO", 0);
            campos.Add("VL_PIS", 0);
            campos.Add("VL_COFINS", 0);
            campos.Add("VL_FRETE_FOB", 0);
            campos.Add("AL_FRETE_FOB", 0);
            campos.Add("VL_ICMS_FRETE_FOB", 0);
            campos.Add("VL_INSS", 0);
            campos.Add("VL_CSLL", 0);
            campos.Add("VL_PIS_SERVICOS", 0);
            campos.Add("VL_COFINS_SERVICOS", 0);
            campos.Add("VL_IMPOSTO_RETIDO_SERVICOS", 0);
            campos.Add("NR_PESO_DESTINO", 0);
            campos.Add("X_GRAVOU_XML_FTP", 0);
            campos.Add("VL_COTACAO", 0);
            campos.Add("X_CANCELAMENTO_NFSE", 0);
            campos.Add("VL_DESCONTO_PIS_COFINS", 0);
            campos.Add("PR_DESCONTO_FINANCEIRO", 0);
            campos.Add("VL_REDUCAO_ALIMENTACAO", 0);
            campos.Add("VL_REDUCAO_TRANSPORTE", 0);
            campos.Add("VL_REDUCAO_SUBCONTRATADO", 0);
            campos.Add("VL_ICMS_TOTAL_NF", 0);
            campos.Add("X_NOTA_FISCAL_IMPRESSA", 0);
            campos.Add("X_CONFERIDO", 0);
            campos.Add("VL_DESCONTO_SERVICOS", 0);
            campos.Add("VL_ACUMULADO_PIS_COFINS_CSLL", 0);
            campos.Add("VL_PIS_TOTAL_NF", 0);
            campos.Add("VL_COFINS_TOTAL_NF", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF", 0);
            campos.Add("VL_TRIBUTOS_NF", 0);
            campos.Add("VL_IMPOSTO_RETIDO_PRODUTOS", 0);
            campos.Add("VL_MATERIAIS_CONTRATO", 0);
            campos.Add("NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT", 0);
            campos.Add("VL_OUTRAS_DEDUCOES", 0);
            campos.Add("VL_IRRF_RETIDO", 0);
            campos.Add("VL_IRRF_RETIDO_CALCULADO", 0);
            campos.Add("VL_DESCONTO_FINANCEIRO", 0);
            campos.Add("VL_TOTAL_COMISSAO", 0);
            campos.Add("NR_ITEM_ENDERECO_ENTREGA_NF", 0);
            campos.Add("VL_ICMS_DESONERADO", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL", 0);
            campos.Add("VL_TRIBUTOS_NF_FEDERAL", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL", 0);
            campos.Add("VL_TRIBUTOS_NF_ESTADUAL", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL", 0);
            campos.Add("VL_TRIBUTOS_NF_MUNICIPAL", 0);
            campos.Add("NR_ALIQUOTA_TRIBUTOS_NF_IMPORTADO_FEDERAL", 0);
            campos.Add("VL_TRIBUTOS_NF_IMPORTADO_FEDERAL", 0);
            campos.Add("VL_ICMS_TOTAL_FCP_UF_DEST", 0);
            campos.Add("VL_ICMS_TOTAL_UF_DEST", 0);
            campos.Add("VL_ICMS_TOTAL_UF_REMET", 0);
            campos.Add("NR_IND_PRES", 0);
            campos.Add("NR_DESTINO_OPERACAO", 0);
            campos.Add("X_ARMAZENOU_QDRIVE", 0);
            campos.Add("VL_COTACAO_DOLAR", 0);
            campos.Add("X_INTEGRADO_EDOC", 0);
            campos.Add("NR_TRANSPORTE_SIPROQUIM", 0);
            campos.Add("NR_ARMAZENAMENTO_SIPROQUIM", 0);
            campos.Add("X_INTERMEDIADOR_MARKETPLACE", 0);
            campos.Add("VL_ICMS_ST_DESONERADO", 0);
            campos.Add("X_FATURAMENTO_AUTORIZADO", 0);
            campos.Add("DS_ID_RETORNO_API_NFSE_DINAMICA", 0);
            campos.Add("VL_CBS", 0);
            campos.Add("VL_BASE_CBS", 0);
            campos.Add("VL_BASE_IBS_MUNICIPAL", 0);
            campos.Add("VL_IBS_MUNICIPAL", 0);
            campos.Add("VL_BASE_IMPOSTO_SELETIVO", 0);
            campos.Add("VL_IMPOSTO_SELETIVO", 0);
            campos.Add("VL_BASE_IBS_ESTADUAL", 0);
            campos.Add("VL_IBS_ESTADUAL", 0);
            campos.Add("VL_DIFERIMENTO_IBS_MUNICIPAL", 0);
            campos.Add("VL_DIFERIMENTO_IBS_ESTADUAL", 0);
            campos.Add("VL_DIFERIMENTO_CBS", 0);
            campos.Add("VL_FUST", 0);
            campos.Add("VL_FUNTTEL", 0);
            campos.Add("VL_CREDITO_PRESUMIDO_IBS", 0);
            campos.Add("VL_CREDITO_PRESUMIDO_CBS", 0);
            campos.Add("NR_TIPO_MDIC", 0);
            campos.Add("NR_MODO_PRESTACAO", 0);
            campos.Add("NR_VINCULO_PRESTACAO", 0);
            campos.Add("NR_TIPO_FOMENTO_PRESTADOR", "''");
            campos.Add("NR_TIPO_FOMENTO_TOMADOR", "''");
            campos.Add("NR_TIPO_MOVIMENTACAO_BENS", 0);
            campos.Add("NR_CATEGORIA_SERVICO", 0);
            campos.Add("NR_TIPO_OBJETO", 0);
        }

        private bool NotaFaturamentoJaImportada(RepositorioBase repositorio, string chaveNfse)
        {
            var strConsulta = $"SELECT TOP 1 1 FROM TBL_NOTAS_FATURAMENTO WITH (NOLOCK) WHERE NR_CHAVE_NFE = {FormatarTexto(chaveNfse)}";

            dynamic codigoNota = repositorio.BuscarPorQuery(strConsulta);

            return (codigoNota != null);
        }

        #endregion

        /// <summary>
        /// Writes every header in the list, with its items, using one repository, and returns the
        /// new note codes in list order. A failure at any point rolls back the repository and
        /// throws a generic message.
        /// </summary>
        public List<int> GerarNotasFaturamento(List<NfseImportacao> listaNfseImportar, DadosImportacaoNfse dadosImportacao, int moduloImportacao)
        {
            RepositorioBase repositorio = new RepositorioBase();

            List<int> codigosNotasFaturamento = new List<int>();

            try
            {
                // Groups the headers by ChaveNfse and keeps the keys that appear more than once.
                // Keys A, B, A give "A (2)".
                var chavesDuplicadas = listaNfseImportar
                    .GroupBy(x => x.ChaveNfse)
                    .Where(x => x.Count() > 1)
                    .Select(x => new { Chave = x.Key, Quantidade = x.Count() })
                    .ToList();

                if (chavesDuplicadas.Any())
                {
                    // This is thrown inside the try, before any insert, so the catch below runs
                    // its RollBack with nothing yet written.
                    throw new Exception("Chave NFS-e duplicada na lista de importação: " +
                        string.Join(", ", chavesDuplicadas.Select(x => $"{x.Chave} ({x.Quantidade})")));
                }

                foreach (NfseImportacao nfse in listaNfseImportar)
                {
                    StringBuilder sclQuery = new StringBuilder();

                    // The header's ValorTotal is the sum of its rows' unit values, collected in
                    // ObterListaNfseImportar.
                    var valorTotal = ((decimal)nfse.ValorTotal).ToMoedaUniversal(4);

                    // Dates are written as quoted yyyyMMdd HH:mm:ss literals. CD_CLIENTE can be 0
                    // when CarregarDadosCliente found no existing client.
                    var campos = new Dictionary<string, dynamic>()
                    {
                        { "CD_CARTEIRA", dadosImportacao.CodigoCarteira },
                        { "CD_EMPRESA", dadosImportacao.CodigoEmpresa },
                        { "CD_FILIAL", dadosImportacao.CodigoFilial },
                        { "CD_FORMA_PAGAMENTO", dadosImportacao.CodigoFormaPagamento },
                        { "CD_CLIENTE", nfse.CodigoCliente },
                        { "CD_USUARIO", dadosImportacao.CodigoUsuario },
                        { "CD_USUARIOAT", dadosImportacao.CodigoUsuario },
                        { "DS_ESPECIE", "'NFSE'" },
                        { "DT_CADASTRO", "GETDATE()"},
                        { "DT_ATUALIZACAO", "GETDATE()"},
                        { "DT_EMISSAO", string.Format("'{0:yyyyMMdd HH:mm:ss}'", nfse.DataEmissao)},
                        { "DT_EMISSAO_NFSE", string.Format("'{0:yyyyMMdd HH:mm:ss}'", nfse.DataEmissao)},
                        { "DT_COMPETENCIA", string.Format("'{0:yyyyMMdd HH:mm:ss}'", nfse.DataCompetencia)},
                        { "NR_DOCUMENTO", nfse.Documento },
                        { "NR_NUMERO_NFSE", nfse.Documento },
                        { "NR_CHAVE_NFE", FormatarTexto(nfse.ChaveNfse)},
                        { "NR_ITENS", nfse.Itens.Count },
                        { "VL_SERVICOS", valorTotal },
                        { "VL_BASE_ISS", valorTotal },
                        { "VL_ISS", 0 },
                        { "VL_TOTAL", valorTotal }
                    };

                    // Uses Add, so a default column that is already set above would throw.
                    GerarCamposZeradosCabecalhoFaturamento(campos);

                    // The columns and values are joined in matching dictionary order, the same way
                    // GerarScriptSqlInsercao does it but without trimming the column names.
                    var collums = string.Join(", ", campos.Keys);
                    var values = string.Join(", ", campos.Values);

                    sclQuery.AppendLine($"INSERT INTO TBL_NOTAS_FATURAMENTO ({collums})");
                    sclQuery.AppendLine($"VALUES ({values})");

                    // The code returned by Inserir becomes CD_LANCAMENTO for the items and for the
                    // total procedure.
                    var codigoNota = repositorio.Inserir(sclQuery.ToString());

                    GerarNotaFaturamentoItens(repositorio, nfse.Itens, dadosImportacao, codigoNota, nfse.CodigoCliente, moduloImportacao);

                    // Runs only after every item is inserted and taxed, so the header total sees
                    // the complete set of service rows.
                    CalcularTotalNotaFaturamento(repositorio, codigoNota);

                    codigosNotasFaturamento.Add(codigoNota);
                }

                return codigosNotasFaturamento;
            }
            catch (Exception ex)
            {
                // The repository is rolled back before the generic exception replaces the original
                // one.
                repositorio.RollBack();

                throw new Exception("Ocorreu uma falha ao gerar a nota de faturamento");
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Builds the in-memory headers and items from the file rows. Headers get sequential Ids in
        /// file order, and the result is then sorted by emission date, document and series.
        /// </summary>
        public List<NfseImportacao> ObterListaNfseImportar(int codigoCidade, string arquivoDiretorio, int codigoLayout)
        {
            List<NfseImportacao> listaNfseImportar = new List<NfseImportacao>();

            var listaArquivoImportacaoNfse = ObterListaNfseImportarOrdenada(codigoCidade, arquivoDiretorio, codigoLayout);

            // When no row has a CPF/CNPJ, a document number and a unit value together, nothing is
            // returned. All returns true on an empty sequence, so a file with no rows also ends
            // here. If at least one row is complete, every row goes on, incomplete ones included.
            if (listaArquivoImportacaoNfse.All(n => string.IsNullOrWhiteSpace(n.CpfCnpjCliente) || n.NumeroDocumento == 0 || n.ValorUnitario == 0))
            {
                return new List<NfseImportacao>();
            }

            // Percorre a lista de arquivos das notas
            if (listaArquivoImportacaoNfse.Count > 0)
            {
                // These three values carry across the loop. They hold the current header, the Id
                // counter and the raw CPF/CNPJ of the current group.
                NfseImportacao nfseCabecalho = null;

                int codigoNota = 0;

                string cpfClienteAnterior = "";

                foreach (ArquivoImportacaoNfse nfse in listaArquivoImportacaoNfse)
                {
                    
                    // Example: rows (doc 10, client X, series A), (10, X, A) and (11, X, A) give
                    // two headers, with the first holding two items.
                    if (IsAdicionarNovoCabecalho(nfse, nfseCabecalho, cpfClienteAnterior))
                    {
                        nfseCabecalho = new NfseImportacao();

                        // Captured before CarregarDadosCliente, which may shorten
                        // nfse.CpfCnpjCliente. The comparison therefore stays on raw file values.
                        cpfClienteAnterior = nfse.CpfCnpjCliente;

                        CarregarDadosCliente(nfse, nfseCabecalho);

                        nfseCabecalho.Id = ++codigoNota;
                        // The key, dates, document and series come from the group's first row.
                        // Later rows in the same group add only their value and an item.
                        nfseCabecalho.ChaveNfse = nfse.ChaveNfse;
                        nfseCabecalho.DataEmissao = nfse.DataEmissao;
                        nfseCabecalho.Documento = nfse.NumeroDocumento;
                        nfseCabecalho.Serie = nfse.Serie;
                        nfseCabecalho.ValorTotal = 0;
                        nfseCabecalho.CpfCnpjCliente = nfse.CpfCnpjCliente;
                        nfseCabecalho.BoolCnpj = nfse.TipoCpfCnpj == "2";
                        nfseCabecalho.DataCompetencia = nfse.DataCompetencia;

                        listaNfseImportar.Add(nfseCabecalho);
                    }
                    // The header total is the sum of its rows' unit values. For example, rows of
                    // 100 and 50 give 150.
                    nfseCabecalho.ValorTotal += nfse.ValorUnitario;

                    // Adiciona os dados do item (serviço)
                    NfseImportacaoItem item = new NfseImportacaoItem();
                    item.Item = 0;
                    item.CodigoServicoSistema = "";

                    if (nfse.Observacao != null)
                    {
                        // Pipe characters in the observation are replaced by slashes.
                        item.Observacao = nfse.Observacao.Replace("|", "/");
                    }
                    
                    item.ValorUnitario = nfse.ValorUnitario;
                    item.CodigoServicoArquivo = nfse.CodigoServicoArquivo;
                    // The item date is the row's emission date in the same yyyyMMdd HH:mm:ss
                    // format used for SQL literals.
                    item.DataEmissaoItem = nfse.DataEmissao.ToString("yyyyMMdd HH:mm:ss");
                    item.DadosIbsCbs = nfse.DadosIbsCbs;
                    item.DadosRetidos = nfse.DadosRetidos;

                    nfseCabecalho.Itens.Add(item);
                }
            }

            // Because Ids were assigned in file order, they may no longer be ascending after this
            // sort by date.
            return listaNfseImportar.OrderBy(n => n.DataEmissao).ThenBy(n => n.Documento).ThenBy(n => n.Serie).ToList();
        }
    }
}
