/*
 * Builds the data used to issue service invoices (NFS-e) for a company branch: it looks up
 * per-branch configuration and assembles one combined invoice for a billing entry.
 * ObterNotaFaturamento loads all item rows and installment due dates for a billing code. It clones
 * the first row into a fresh object through CopiarValoresNFSe, then overwrites that object's
 * totals with sums across all rows and builds a combined description text. Two municipality codes
 * change the result: one adds deduction totals and their text, the other leaves out due dates and
 * caps the description at 255 characters. Each query method opens its own RepositorioBase and
 * disposes it before returning.
 */
using Mivorio.Empresarial.Dominio.ObjetosDeValor.NFSe;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mivorio.Empresarial.Servico.NFSe
{
    /// <summary>
    /// Holds no state: every member is static, and each database access creates and disposes its
    /// own repository.
    /// </summary>
    public class NFSe : ServicoBase
    {
        /// <summary>
        /// Obtém o ambiente de emissão para uma empresa/filial.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa.</param>
        /// <param name="codigoFilial">Código da filial.</param>
        /// <returns>NFSe_Ambiente</returns>
        public static int ObterAmbiente(int codigoEmpresa, int codigoFilial)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                var codigoAmbiente = repositorioBase.BuscarPorQuery<int?>(string.Format("SELECT NR_AMBIENTE FROM TBL_NFSE_CONFIGURACOES WHERE CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));

                // When the configuration query yields null, environment 2 is returned; any stored
                // value, including 0, is returned as is.
                return codigoAmbiente != null ? codigoAmbiente.GetValueOrDefault() : 2;
            }
            catch (Exception)
            {
                // The bare throw rethrows with the original stack trace and adds no handling; the
                // finally block disposes the repository on both the success and the failure path.
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <summary>
        /// Obtém a Chave de Acesso ou RPS_Login
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa.</param>
        /// <param name="codigoFilial">Código da filial.</param>
        /// <returns>DS_CHAVE_NFSE</returns>
        public static string ObterChaveOuLoginAcesso(int codigoEmpresa, int codigoFilial)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // No fallback is applied here, unlike ObterAmbiente, so callers get whatever the
                // repository returns for DS_CHAVE_NFSE.
                return repositorioBase.BuscarPorQuery<string>(string.Format("SELECT DS_CHAVE_NFSE FROM TBL_NFSE_CONFIGURACOES WHERE CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <returns>Ds_Url</returns>
        private static string ObterEnderecoWsdl(int codigoFilial, TipoServicoNfseEnum tipoServicoNfse)
        {
            var repositorioBase = new RepositorioBase();

            try
            {
                // The query picks the URL for the given service name (the enum's ToString text)
                // and branch, limited to the environment number stored in that branch's
                // configuration row.
                var sqlWsdl = new StringBuilder();
                sqlWsdl.Append("SELECT DS_URL ");
                sqlWsdl.Append("FROM TBL_NFSE_WEBSERVICE ");
                sqlWsdl.Append(string.Format("WHERE DS_SERVICO = '{0}' ", tipoServicoNfse.ToString()));
                sqlWsdl.Append(string.Format("AND CD_FILIAL = {0} ", codigoFilial));
                sqlWsdl.Append("AND NR_AMBIENTE = (");
                sqlWsdl.Append("SELECT NR_AMBIENTE ");
                sqlWsdl.Append(string.Format("FROM TBL_NFSE_CONFIGURACOES  WHERE CD_FILIAL = {0}", codigoFilial));
                sqlWsdl.Append(") ");

                var wsdl = repositorioBase.BuscarPorQuery<string>(sqlWsdl.ToString());

                // A null or empty URL counts as missing configuration and raises an exception
                // naming the service, so this overload never hands back an empty address.
                if (string.IsNullOrEmpty(wsdl))
                {
                    throw new Exception(string.Format("O endereço HTTP não foi definido para o serviço NFS-e {0}", tipoServicoNfse.ToString()));
                }

                return wsdl;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <summary>
        /// Only callers in one of the listed municipalities, or using one of the listed software
        /// names, get a real lookup; all others get an empty string without touching the database.
        /// </summary>
        public static string ObterEnderecoWsdl(int codigoRaisMunicipio, int codigoFilial, TipoServicoNfseEnum tipoServicoNfse, string dsSoftwareNFSe)
        {
            // Abaixo são os códigos dos municípios que possuem modelos de webservices diferentes.

            Dictionary<int, string> municipios = new Dictionary<int, string>();
            municipios.Add(4217303, "Saudades");
            municipios.Add(4301602, "Bagé");
            municipios.Add(4318002, "São Borja");
            municipios.Add(4108320, "Francisco Alves/PR");
            municipios.Add(2910800, "Feira de Santana/BA");

            List<string> wsNFSe = new List<string>() { "ISS ONLINE", "GOVBR", "COPLAN", "SMARAPD", "WEBISS" };

            // The early return needs both checks to fail. For example, municipality 4217303 with
            // any software, or any municipality with "GOVBR", goes on to the lookup. The software
            // name must match exactly, including case.
            if (!municipios.Keys.Contains(codigoRaisMunicipio) && !wsNFSe.Contains(dsSoftwareNFSe))
            {
                return "";
            }

            return ObterEnderecoWsdl(codigoFilial, tipoServicoNfse);
        }

        /// <summary>
        /// Consulta NF faturamento.
        /// </summary>
        /// <param name="codigoLancamento">Código da emissão.</param>
        /// <param name="campos">Campos a serem selecionados na consulta.</param>
        /// <returns>GridNFSe</returns>
        public static NFSeFaturamento ObterNotaFaturamento(int codigoLancamento, string campos = null)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                StringBuilder query = new StringBuilder("SELECT ");
                query.Append(campos ?? "*");
                // Ordering by ISSRETIDO and then CD_ITEM fixes which row comes first, and that
                // first row seeds the header values copied below.
                query.Append(string.Format(" FROM SEL_NFSE_FATURAMENTO WHERE CD_LANCAMENTO = {0} ORDER BY ISSRETIDO, CD_ITEM", codigoLancamento));

                // Consulta no banco de dados todos os itens
                var listaNfse = repositorioBase.BuscarTodosPorQuery<NFSeFaturamento>(query.ToString());

                query.Clear();
                query.Append(string.Format("SELECT vencimentofatura FROM SEL_NFSE_FATURAMENTO_PARCELAS WHERE CD_LANCAMENTO = {0}", codigoLancamento));

                var vencimentosParcelas = repositorioBase.BuscarTodosPorQuery<DateTime>(query.ToString()).ToList();

                // CopiarValoresNFSe must run before the sums: it copies every member of the first
                // item, and the calls that follow replace the totals with values summed over all
                // items.
                var nfse = new NFSeFaturamento();

                //COPIANDO OS VALORES, PARA PODER ADICIONAR PROPRIEDADES EXTRAS
                nfse.CopiarValoresNFSe(listaNfse.FirstOrDefault());

                //Método para Carrega dos Dados que vem de fora do SP de serviço
                AdicionarValoresRetencoesImpostos(listaNfse, nfse, codigoLancamento);

                //Valores someados de deduções caso seja camboriú
                if (nfse.codigomunicipio == 3304557)
                {
                    // Deduction totals are summed only for municipality code 3304557; for other
                    // codes they keep the first item's copied values.
                    AdicionarValoresDeducoes(listaNfse, nfse);
                }

                // The competence date falls back to the issue date when the first item has none.
                nfse.dtCompetencia = !nfse.dtCompetencia.HasValue ? nfse.dataemissao : nfse.dtCompetencia;

                int numeroParcela = 0;
                string textoVencimentos = "";

                if (nfse.codigomunicipio != 3513504)
                {
                    // numeroParcela is incremented inside the lambda, which runs only when
                    // string.Join enumerates the projection, so numbering starts at 1 and follows
                    // the query's order. Two dates give "Vencimento 1: dd/MM/yyyy, Vencimento 2:
                    // dd/MM/yyyy"; one date gives "Vencimento: dd/MM/yyyy" without a number; no
                    // dates give an empty string.
                    var listaVencimentos = vencimentosParcelas.ToList().Select(vencimento => vencimentosParcelas.Count() > 1 ? string.Format("Vencimento {0}: {1}", ++numeroParcela, vencimento.ToString("dd/MM/yyyy")) : string.Format("Vencimento: {0}", vencimento.ToString("dd/MM/yyyy")));

                    textoVencimentos = string.Join(", ", listaVencimentos);
                }
                else
                {
                    // Canoinhas - Nunca informar parcelas, sempre deverão ir na discriminação
                    textoVencimentos = "";
                }

                var discriminacaoAgrupada = new StringBuilder();

                foreach (var f in listaNfse)
                {
                    // Each item adds its description, its additional info and a line total
                    // computed here as unit value times quantity with two decimals. For example,
                    // unit 10.5 and quantity 3 give "Valor Total 31.50", with the decimal
                    // separator taken from the current culture. Null texts become empty, which
                    // leaves extra spaces.
                    discriminacaoAgrupada.Append(string.Format("{0} {1} Valor Total {2:F2} ", f.discriminacao ?? string.Empty, f.dsInfoAdicionalNfe ?? string.Empty, f.valorUnitario * f.quantidade));
                }

                // The due-date text is appended directly after the trailing space left by the last
                // item.
                nfse.discriminacaoAgrupada = discriminacaoAgrupada.ToString() + textoVencimentos ?? string.Empty;

                // MUITO CUIDADO AO ALTERAR O INDICE DE 255, PODE GERAR FALHA COM A EMISSÃO DA RPS CANOINHAS
                if (nfse.codigomunicipio == 3513504)
                {
                    // Math.Min keeps Substring in range for shorter texts: a 300-character text
                    // becomes 255 characters, and a 100-character one stays unchanged.
                    nfse.discriminacaoAgrupada = nfse.discriminacaoAgrupada.Substring(0, Math.Min(nfse.discriminacaoAgrupada.Length, 255));
                }
                // CUIDADO AO ALETERAR OS VALORES DE DEDUÇÕES (CAMBORIÚ)
                if (nfse.codigomunicipio == 3304557)
                {
                    // The deduction text is appended after the due dates. Because this branch's
                    // code differs from the one truncated above, the 255 limit never cuts it.
                    nfse.discriminacaoAgrupada += AcrescentarDescricaoValoresDeducoes(nfse);
                }

                // The full item list is kept on the result next to the combined header.
                nfse.listaNfse = listaNfse;

                return nfse;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <summary>
        /// Replaces the copied per-item totals with sums over all items. ISS alone is summed in the
        /// database through ArredondamentoABNT, rounded to two decimals, instead of being summed in
        /// memory like the others.
        /// </summary>
        private static void AdicionarValoresRetencoesImpostos(IEnumerable<NFSeFaturamento> listaNfse, NFSeFaturamento nfse, int codigoLancamento)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            //Salvando na lista os descontos condicionados
            nfse.descontocondicionado = listaNfse.Sum(f => f.descontocondicionado);
            // Somando os valores retidos do COFINS, CSLL, INSS, IRRF
            nfse.valorcofinsretido = listaNfse.Sum(f => f.valorcofinsretido);
            nfse.valorcsllretido = listaNfse.Sum(f => f.valorcsllretido);
            nfse.valorinssretido = listaNfse.Sum(f => f.valorinssretido);
            nfse.valorirrfretido = listaNfse.Sum(f => f.valorirrfretido);
            //Somando valor do ISS
            nfse.valoriss = repositorioBase.BuscarPorQuery<decimal>(string.Format("SELECT dbo.ArredondamentoABNT(SUM(ValorIss),2) as ValorIss FROM SEL_NFSE_FATURAMENTO WHERE CD_LANCAMENTO ={0}", codigoLancamento));
            nfse.valorTotal = listaNfse.Sum(f => f.valorTotal);
            //Somando o valor do pis que deverá ser retido
            nfse.valorpisretido = listaNfse.Sum(f => f.valorpisretido);
            //Somando os valores dos serviços
            nfse.valorservicos = listaNfse.Sum(f => f.valorservicos);
            //Somando os valores das deducoes
            nfse.valordeducoes = listaNfse.Sum(f => f.valordeducoes);
            //Somando os valores das Outras Retenções CSLL - PIS - COFINS
            nfse.outrasretencoes = listaNfse.Sum(f => f.outrasretencoes);

            repositorioBase.Dispose();
        }

        /// <summary>
        /// Sums the five reduction categories across all items; it is called only for municipality
        /// code 3304557, before AcrescentarDescricaoValoresDeducoes reads these totals.
        /// </summary>
        private static void AdicionarValoresDeducoes(IEnumerable<NFSeFaturamento> listaNfse, NFSeFaturamento nfse)
        {
            //Somando os valores de reducoes caso seja camboriú
            nfse.ValorReducaoAlimentacao = listaNfse.Sum(f => f.ValorReducaoAlimentacao);
            nfse.ValorReducaoTransporte = listaNfse.Sum(f => f.ValorReducaoTransporte);
            nfse.ValorReducaoSubContratado = listaNfse.Sum(f => f.ValorReducaoSubContratado);
            nfse.ValorReducaoAssistenciaMedica = listaNfse.Sum(f => f.ValorReducaoAssistenciaMedica);
            nfse.ValorReducaoMateriais = listaNfse.Sum(f => f.ValorReducaoMateriais);
        }

        /// <summary>
        /// Caso algum valor de dedução seja maior que 0,00 é adicionado na discriminacaoAgrupada que é impressa no faturamento.
        /// (Camboriú)
        /// </summary>
        /// <param name="nfse"></param>
        /// <returns></returns>
        private static string AcrescentarDescricaoValoresDeducoes(NFSeFaturamento nfse)
        {
            // Only positive totals produce text, each followed by a space; if all are zero or
            // negative the result is empty. Values use their default ToString, so the number of
            // decimals is not fixed.
            string discriminacao = "";

            if (nfse.ValorReducaoAlimentacao > 0)
            {
                discriminacao += string.Format("Valor Alimentação: {0} ", nfse.ValorReducaoAlimentacao.ToString());
            }
            if (nfse.ValorReducaoTransporte > 0)
            {
                discriminacao += string.Format("Valor Transporte: {0} ", nfse.ValorReducaoTransporte.ToString());
            }
            if (nfse.ValorReducaoSubContratado > 0)
            {
                discriminacao += string.Format("Valor Sub-Contratado: {0} ", nfse.ValorReducaoSubContratado.ToString());
            }
            if (nfse.ValorReducaoAssistenciaMedica > 0)
            {
                discriminacao += string.Format("Valor Assistência Médica: {0} ", nfse.ValorReducaoAssistenciaMedica.ToString());
            }
            if (nfse.ValorReducaoMateriais > 0)
            {
                discriminacao += string.Format("Valor Materiais: {0} ", nfse.ValorReducaoMateriais.ToString());
            }

            return discriminacao;
        }
    }
    //Extension importada do LayoutRps
    public static class NFSeExtensions
    {
        /// <summary>
        /// Copies public fields and properties from src onto dst by matching names, using src's
        /// runtime type, and skips members that dst lacks. Here both sides are NFSeFaturamento, so
        /// every public member of the first item is carried over.
        /// </summary>
        public static void CopiarValoresNFSe(this NFSeFaturamento dst, object src)
        {
            Type s = src.GetType();
            Type d = dst.GetType();

            // --------------
            // Copia os campos
            // --------------
            foreach (FieldInfo fS in s.GetFields())
            {
                FieldInfo fD = d.GetField(fS.Name);

                if (fD != null)
                    fD.SetValue(dst, fS.GetValue(src));
            }

            // --------------
            // Copia as propriedades
            // --------------
            foreach (PropertyInfo pS in s.GetProperties())
            {
                // Properties are matched by name alone; if a matching name had an incompatible
                // type, SetValue would throw.
                PropertyInfo pD = d.GetProperty(pS.Name);

                if (pD != null)
                    pD.SetValue(dst, pS.GetValue(src, null), null);
            }
        }
    }
}
