/*
 * Computes IBS, CBS and Imposto Seletivo figures for one line of a fiscal document directly in the
 * database, then rolls them up into the document header. CalcularImpostos picks a SQL base
 * expression for the item table and resolves the client's state and city, the natureza (Cme)
 * record and any product-level classification. Each per-tax method reads values from the row and
 * appends SET clauses to one shared list, which becomes a single UPDATE. AtualizarBancoCabecalho
 * then re-sums item and service columns into the header. The product-level flag is instance state
 * that the lookup step sets and every later step reads.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Utilitarios.Enums.Cadastros;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Cte;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Orcamento;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Repositorio.Materiais;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Negocios.Estoque.Dtos;
using Mivorio.Empresarial.Entities.PDV;

namespace Mivorio.Empresarial.Negocios.ReformaTributaria
{
    /// <summary>
    /// Keeps per-call data in _utilizaTributacaoIbsCbsProduto, which each CalcularImpostos call
    /// resets and its helpers read. Two calls on one instance must not run at the same time, or one
    /// would see the other's flag.
    /// </summary>
    public class ReformaTributariaServico
    {
        /// <summary>
        /// Returned by ValidarDadosReformaTributariaCte when the natureza has a classification but
        /// the conhecimento row has a blank CST or classification code. Callers compare against
        /// string.Empty to know whether saving may proceed.
        /// </summary>
        public const string MensagemDadosReformaTributariaInvalidos = "Dados da reforma tributária inválido.\r\nVerifique CST IBS/CBS e Classificação Tributária da Natureza.";

        /// <summary>
        /// Runs every raw SQL statement the class builds. The helper repositories below are created
        /// over this same instance in the constructor.
        /// </summary>
        private readonly IRepositorioBase _repositorio;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        private readonly ContabilidadeRepositorio _contabilidadeRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly IMaterialClassificacaoTributariaIbsCbsRepositorio _materialClassificacaoTributariaIbsCbsRepositorio;
        /// <summary>
        /// Set by ObterMaterialClassificacaoTributaria at the start of each CalcularImpostos call.
        /// It is true only when the product opts into its own IBS/CBS rules, has a default
        /// classification and the table is not an entry-note table. When true, rates and reductions
        /// come from the product rather than the natureza.
        /// </summary>
        private bool _utilizaTributacaoIbsCbsProduto;
        /// <summary>
        /// Tables whose rows carry crédito presumido columns. CalcularImpostos computes the credit
        /// only for these, and AtualizarBancoCabecalho adds the two credit sums to the header only
        /// when the item or service table is listed here.
        /// </summary>
        private readonly List<string> _tabelasContemCreditoPresumido = new List<string>()
            {
                "TBL_NOTAS_FATURAMENTO",
                "TBL_NOTAS_FATURAMENTO_ITENS",
                "TBL_NOTAS_EMITIDAS",
                "TBL_NOTAS_EMITIDAS_ITENS"
            };
        /// <summary>
        /// Entry-note tables. Product-level tributação is switched off for them, and the crédito
        /// presumido base is not rebuilt with the Imposto Seletivo amount for them.
        /// </summary>
        private readonly List<string> _tabelasNotasEntradas = new List<string>()
        {
                "TBL_COMPRAS_NOTAFISCAL_ENTRADA",
                "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS"
        };
        /// <summary>
        /// Builds the lookup helpers over the given repository and context. The IBS/CBS
        /// classification repository for materials is resolved from the Ninject kernel rather than
        /// passed in, so the kernel must have a binding for it before construction.
        /// </summary>
        public ReformaTributariaServico(IRepositorioBase repositorioBase, BancoContextoBase _contexto)
        {
            _repositorio = repositorioBase;
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
            _contabilidadeRepositorio = new ContabilidadeRepositorio(repositorioBase);
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
            _materialClassificacaoTributariaIbsCbsRepositorio = IoC.Kernel.Get<IMaterialClassificacaoTributariaIbsCbsRepositorio>();
        }
       
        /// <summary>
        /// Recalculates the reform taxes of one row: a line of an item or service table, or a whole
        /// transport conhecimento. Steps: choose the base expression, load client, natureza and
        /// classification, compute Imposto Seletivo and write it at once, then let IBS estadual,
        /// CBS, IBS municipal, tributo regular and crédito presumido add SET clauses. These run as
        /// one UPDATE and the header is re-summed. A governmental client may then get its rates
        /// reduced. An empty natureza code means nothing is touched.
        /// </summary>
        public void CalcularImpostos(string tabela, string codigoLancamento, int codigoCliente, string codigoProduto, string numeroItem, string codigoNatureza, bool alterouBaseIbsCbs = false, bool alterouBaseImpostoSeletivo = false)
        {
            if (string.IsNullOrEmpty(codigoNatureza)) return;

            // Codes are normalised to plain integer text before being interpolated into SQL, e.g.
            // "007" becomes "7". Text that is not an integer makes FormatarCodigo throw.
            codigoLancamento = FormatarCodigo(codigoLancamento);
            codigoProduto = FormatarCodigo(codigoProduto);

            var script = new StringBuilder();
            var camposUpdate = new List<string>();
            decimal valorBaseImpostoSeletivo = 0;
            string regraCalculo = "";
            string campoCodigoRegistro = "";
            string campoFiltroItem = "";
            // Base expression for both transport tables: freight plus other charges, minus
            // discount and the PIS, COFINS and ICMS already on the row.
            string vlFrete = "ISNULL(VL_FRETE,0) + ISNULL(VL_OUTROS,0) - ISNULL(VL_DESCONTO,0) - ISNULL(VL_PIS,0) - ISNULL(VL_COFINS,0) - ISNULL(VL_ICMS,0)";

            // Each case sets the key column of the parent record, the column that identifies the
            // material or service, and a SQL expression evaluated over the row to give the IBS/CBS
            // base. Most expressions end with "+ ISNULL(VL_IMPOSTO_SELETIVO, 0)".
            // CalcularImpostoSeletivo strips that exact text to get its own base, so its spelling,
            // including the comma and space, must stay as is.
            switch (tabela)
            {
                case "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS":
                    campoCodigoRegistro = "CD_ENTRADA";
                    campoFiltroItem = "CD_MATERIAL";
                    regraCalculo = "(ISNULL(VL_TOTAL,0) + ISNULL(VL_FRETENF,0) + ISNULL(VL_SEGURO,0) + ISNULL(VL_OUTRAS_DESPESAS,0) + ISNULL(VL_OUTROS,0)) - (ISNULL(VL_DESCONTO,0) + ISNULL(VL_DESCONTO_ITEM,0) + ISNULL(VL_PIS,0) + ISNULL(VL_COFINS,0) + ISNULL(VL_ICMS,0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    // On entry notes, a manual change to either base makes the calculation read
                    // the stored VL_BASE_IMPOSTO_SELETIVO back instead of rebuilding it from the
                    // amounts. This value is what CalcularImpostoSeletivo uses.
                    if (alterouBaseImpostoSeletivo || alterouBaseIbsCbs)
                    {
                        regraCalculo = "VL_BASE_IMPOSTO_SELETIVO";
                    }
                    break;
                case "TBL_NOTAS_FATURAMENTO_ITENS":
                    campoCodigoRegistro = "CD_LANCAMENTO";
                    campoFiltroItem = "CD_MATERIAL";
                    regraCalculo = "(ISNULL(VL_TOTAL, 0) + ISNULL(VL_OUTRAS, 0) + ISNULL(VL_SEGURO, 0) + ISNULL(VL_FRETE, 0)) - (ISNULL(VL_DESCONTO_ITEM, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ICMS, 0)) + ISNULL(VL_TRIBUTOS_NF_IMPORTADO_FEDERAL, 0) + ISNULL(VL_IMPOSTO_SELETIVO, 0) - ISNULL(VL_ICMS_UF_DEST, 0) - ISNULL(VL_FCP_ICMS, 0) - ISNULL(VL_FCP_ST, 0) ";
                    break;
                case "TBL_ORCAMENTOS_ITENS":
                    campoCodigoRegistro = "CD_ORCAMENTO";
                    campoFiltroItem = "CD_MATERIAL";
                    regraCalculo = "(ISNULL(VL_TOTAL, 0) + ISNULL(VL_OUTRAS, 0) + ISNULL(VL_SEGURO, 0) + ISNULL(VL_FRETE, 0)) - (ISNULL(VL_DESCONTO, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ICMS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_PEDIDOS_ITENS":
                    campoCodigoRegistro = "CD_PEDIDO";
                    campoFiltroItem = "CD_MATERIAL";
                    regraCalculo = "(ISNULL(VL_TOTAL, 0) + ISNULL(VL_OUTRAS, 0) + ISNULL(VL_SEGURO, 0) + ISNULL(VL_FRETE, 0)) - (ISNULL(VL_DESCONTO_ITEM, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_DESCONTO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ICMS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_NOTAS_EMITIDAS_ITENS":
                    campoCodigoRegistro = "CD_NOTA";
                    campoFiltroItem = "CD_MATERIAL";
                    // Emitted-note items build the gross value from quantity times unit price
                    // rather than from VL_TOTAL. They also subtract ICMS for the destination
                    // state, as invoice items do.
                    regraCalculo = "(ISNULL(NR_QUANTIDADE * VL_UNITARIO, 0) + ISNULL(VL_OUTRAS, 0) + ISNULL(VL_SEGURO, 0) + ISNULL(VL_FRETE, 0)) - (ISNULL(VL_DESCONTO_ITEM, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ICMS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0) - (ISNULL(VL_ICMS_UF_DEST, 0))";
                    break;
                case "TBL_PDV_ITENS":
                    campoCodigoRegistro = "CD_PDV";
                    campoFiltroItem = "CD_MATERIAL";
                    regraCalculo = "ISNULL(VL_TOTAL,0) + ISNULL(VL_FRETE_RATEADO,0) + ISNULL(VL_ACRESCIMO_RATEADO,0) + ISNULL(VL_ACRESCIMO_ITEM,0) - ISNULL(VL_DESCONTO_RATEADO,0) - ISNULL(Vl_PIS,0) - ISNULL(Vl_COFINS,0) - ISNULL(VL_ICMS,0) - ISNULL(VL_ISS,0) - ISNULL(VL_DESCONTO_ITEM,0) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_NOTAS_FATURAMENTO_SERVICOS":
                    campoCodigoRegistro = "CD_LANCAMENTO";
                    campoFiltroItem = "CD_SERVICO";
                    regraCalculo = "ISNULL(VL_TOTAL, 0) - (ISNULL(VL_DESCONTO_ITEM, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ISS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_ORCAMENTOS_SERVICOS":
                    campoCodigoRegistro = "CD_ORCAMENTO";
                    campoFiltroItem = "CD_SERVICO";
                    regraCalculo = "ISNULL(VL_TOTAL, 0) - (ISNULL(VL_DESCONTO, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ISS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_PEDIDOS_SERVICOS":
                    campoCodigoRegistro = "CD_PEDIDO";
                    campoFiltroItem = "CD_SERVICO";
                    regraCalculo = "ISNULL(VL_TOTAL, 0) - (ISNULL(VL_DESCONTO, 0) + ISNULL(VL_DESCONTO_RATEADO, 0) + ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ISS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                case "TBL_NOTAS_EMITIDAS_SERVICOS":
                    campoCodigoRegistro = "CD_NOTA";
                    campoFiltroItem = "CD_SERVICO";
                    regraCalculo = "ISNULL(VL_TOTAL, 0) - (ISNULL(VL_PIS, 0) + ISNULL(VL_COFINS, 0) + ISNULL(VL_ISS, 0)) + ISNULL(VL_IMPOSTO_SELETIVO, 0)";
                    break;
                // Transport rows have no item column, so campoFiltroItem stays empty. Every later
                // query and the final UPDATE then filter by CD_CONHECIMENTO alone.
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE":
                    campoCodigoRegistro = "CD_CONHECIMENTO";
                    campoFiltroItem = "";
                    regraCalculo = vlFrete;
                    break;
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS":
                    campoCodigoRegistro = "CD_CONHECIMENTO";
                    campoFiltroItem = "";
                    regraCalculo = vlFrete;
                    break;
            }

            // numeroItem is only used in the CD_ITEM filter, so it is normalised only for tables
            // that have one. For transport tables it may stay empty without FormatarCodigo
            // failing.
            if (!string.IsNullOrEmpty(campoFiltroItem))
            {
                numeroItem = FormatarCodigo(numeroItem);
            }

            // The client's city record supplies both the city code, used for the municipal IBS
            // rate, and the state code, used for the state IBS and CBS rates. A missing client
            // leaves both codes null.
            var cliente = _buscaEntidadeServico.BuscarEntidadeCidade(codigoCliente);
            var codigoCidadeCliente = cliente?.Codigo;
            var codigoEstadoCliente = cliente?.CodigoEstado;
            var natureza = _contabilidadeRepositorio.ObterCme(Convert.ToInt32(codigoNatureza));
            // Order matters. ObterMaterialClassificacaoTributaria sets
            // _utilizaTributacaoIbsCbsProduto, which ObterClassificacaoTributaria and
            // ObterRegrasCalcularImpostosReforma read immediately after.
            // ObterClassificacaoTributaria also adds the classification and CST codes to
            // camposUpdate.
            var materialClassificacaoTributaria = ObterMaterialClassificacaoTributaria(codigoProduto, tabela);
            var classificacaoTributaria = ObterClassificacaoTributaria(materialClassificacaoTributaria, natureza, camposUpdate);
            var regrasCalcular = ObterRegrasCalcularImpostosReforma(natureza, materialClassificacaoTributaria);

            // Runs before IBS/CBS because it writes VL_IMPOSTO_SELETIVO to the row at once. The
            // IBS/CBS base expressions include that column, so they then see the new amount. The
            // value returned is the computed tax amount, not its base, despite the variable's
            // name.
            valorBaseImpostoSeletivo = CalcularImpostoSeletivo(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, camposUpdate, regraCalculo, campoFiltroItem, natureza);

            // For entry notes, a manual IBS/CBS base change makes the three IBS/CBS calculations
            // read the stored VL_BASE_IBS_MUNICIPAL back. This switch comes after the Imposto
            // Seletivo step, which kept using its own stored base.
            if (alterouBaseIbsCbs && tabela == "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS")
            {
                regraCalculo = "VL_BASE_IBS_MUNICIPAL";
            }

            // Loaded here but used only after the UPDATE, to decide whether the
            // governmental-entity reduction applies.
            var empresa = _buscaEntidadeServico.BuscarEntidade(codigoCliente);
            // Each call appends its own columns to camposUpdate and issues only SELECTs. Nothing
            // these four calls compute reaches the table until the single UPDATE below.
            CalcularIbsEstadual(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, valorBaseImpostoSeletivo, codigoEstadoCliente, camposUpdate, regraCalculo, campoFiltroItem, natureza, regrasCalcular, classificacaoTributaria, alterouBaseIbsCbs, materialClassificacaoTributaria);
            CalcularCbsEstadual(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, valorBaseImpostoSeletivo, codigoEstadoCliente, camposUpdate, regraCalculo, campoFiltroItem, natureza, regrasCalcular, classificacaoTributaria, alterouBaseIbsCbs, materialClassificacaoTributaria);
            CalcularIbsMunicipal(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, valorBaseImpostoSeletivo, codigoCidadeCliente, camposUpdate, regraCalculo, campoFiltroItem, natureza, regrasCalcular, classificacaoTributaria, alterouBaseIbsCbs, materialClassificacaoTributaria);
            CalcularTributoRegular(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, valorBaseImpostoSeletivo, codigoCidadeCliente, codigoEstadoCliente, camposUpdate, regraCalculo, campoFiltroItem, natureza, classificacaoTributaria, materialClassificacaoTributaria);

            // Crédito presumido is computed only for the invoice and emitted-note tables in
            // _tabelasContemCreditoPresumido. Other tables keep whatever credit columns they have.
            if (_tabelasContemCreditoPresumido.Contains(tabela))
            {
                CalcularCreditoPresumido(tabela, campoCodigoRegistro, codigoLancamento, codigoProduto, numeroItem, valorBaseImpostoSeletivo, camposUpdate, regraCalculo, campoFiltroItem, natureza, classificacaoTributaria, alterouBaseIbsCbs);
            }

            // Always true in practice, since CalcularImpostoSeletivo and the per-tax methods
            // append unconditionally. The UPDATE joins every collected "COLUMN = value" pair with
            // commas, so the list must hold each column once: SQL Server rejects an UPDATE that
            // assigns the same column twice.
            if (camposUpdate.Count > 0)
            {
                script.AppendLine($"UPDATE {tabela}");
                script.AppendLine("SET");
                script.AppendLine(string.Join($",{Environment.NewLine}", camposUpdate));
                script.AppendLine($" WHERE {campoCodigoRegistro} = {codigoLancamento} ");
                // The item row is matched by the record key and CD_ITEM only. The earlier SELECTs
                // also matched the material or service code.
                script.AppendLine(string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND CD_ITEM = {numeroItem}");
                _repositorio.Query(script.ToString());
                // After the row changes, the header totals are re-summed from all items and
                // services of the same record.
                AtualizarBancoCabecalho(tabela, codigoLancamento);
            }

            // Applies only when the client's entity has a governmental type and the table is an
            // invoice, emitted-note or transport table. It rewrites the just-computed rates with
            // an extra reduction in a second UPDATE.
            if (empresa.TipoEnteGovernamental > 0)
            {
                if (tabela == "TBL_NOTAS_EMITIDAS_ITENS" ||
                    tabela == "TBL_NOTAS_EMITIDAS_SERVICOS" ||
                    tabela == "TBL_NOTAS_FATURAMENTO_ITENS" ||
                    tabela == "TBL_NOTAS_FATURAMENTO_SERVICOS" ||
                    tabela == "TBL_NOTAS_FATURAMENTO" ||
                    tabela == "TBL_NOTAS_EMITIDAS" ||
                    tabela == "TBL_TRANSPORTES_CONHECIMENTO_FRETE" ||
                    tabela == "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS")
                {

                    // Maps the item or service table to the header table that holds the presence
                    // indicator and the bidding-waiver flag. Transport tables are their own
                    // header.
                    string tabelaNota = "";

                    switch (tabela)
                    {
                        case "TBL_NOTAS_FATURAMENTO_ITENS":
                        case "TBL_NOTAS_FATURAMENTO_SERVICOS":
                            tabelaNota = "TBL_NOTAS_FATURAMENTO";
                            break;
                        case "TBL_NOTAS_EMITIDAS_ITENS":
                        case "TBL_NOTAS_EMITIDAS_SERVICOS":
                            tabelaNota = "TBL_NOTAS_EMITIDAS";
                            break;
                        case "TBL_TRANSPORTES_CONHECIMENTO_FRETE":
                            tabelaNota = "TBL_TRANSPORTES_CONHECIMENTO_FRETE";
                            break;
                        case "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS":
                            tabelaNota = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS";
                            break;
                    }

                    var tipoDestinacao = 0;
                    // Only invoice and emitted-note headers carry NR_IND_PRES. For transport
                    // tables tipoDestinacao stays 0, so this early exit never applies to them.
                    if (tabelaNota == "TBL_NOTAS_FATURAMENTO" || tabelaNota == "TBL_NOTAS_EMITIDAS")
                    {
                        tipoDestinacao = _repositorio.BuscarPorQuery<int>($"SELECT NR_IND_PRES FROM {tabelaNota} WHERE {campoCodigoRegistro} = {codigoLancamento}");
                    }

                    // With indicator 1 or 5 the governmental reduction is skipped. The normal
                    // values written above stay in place.
                    if (tipoDestinacao == 1 || tipoDestinacao == 5)
                        return;

                    //UTILIZA_DISPENSA_LICITACAO
                    var dispensaLicitacao = _repositorio.BuscarPorQuery<bool>($"SELECT X_DISPENSADO_LICITACAO FROM {tabelaNota} WHERE {campoCodigoRegistro} = {codigoLancamento}");
                    // A record marked as exempt from bidding also keeps the normal values. The
                    // UPDATE and header re-sum above have already run.
                    if (dispensaLicitacao) return;

                    script = new StringBuilder();

                    // AliquotaReducaoGovernamental is a percentage; reducao is the fraction. For
                    // example 20 becomes 0.2, and each rate r becomes r - r*0.2. The fraction
                    // itself, 0.2, is what PR_REDUCAO_ENT_GOV stores.
                    decimal reducao = (empresa.AliquotaReducaoGovernamental / 100);

                    // Union: all three effective rates are reduced and summed into CBS, and both
                    // IBS parts are zeroed. Example with reducao 0.2 and rates IBS estadual 1, IBS
                    // municipal 0.5, CBS 8: the new CBS rate is 0.8+0.4+6.4 = 7.60, and VL_CBS =
                    // VL_BASE_CBS*7.60/100. SQL Server evaluates every SET expression against the
                    // row as it was before the update, so zeroing the IBS columns in the same
                    // statement does not change the sum.
                    if (empresa.TipoEnteGovernamental == (int)ETipoEnteGovernamental.Uniao)
                    {
                        script.AppendLine($"UPDATE {tabela}");
                        script.AppendLine("SET");
                        script.AppendLine(" AL_EFETIVA_CBS =  CAST(");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL* {reducao.ToString().Replace(",", ".")}) ELSE 0 END)");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) AS DECIMAL(18,2)), ");
                        script.AppendLine(" VL_CBS =  CAST((VL_BASE_CBS *( ");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL *  {reducao.ToString().Replace(",", ".")} )ELSE 0 END)");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)) / 100) AS DECIMAL(18,2)) ,");
                        script.AppendLine(" AL_EFETIVA_IBS_ESTADUAL = 0, AL_EFETIVA_IBS_MUNICIPAL = 0 , ");
                        script.AppendLine(" VL_IBS_ESTADUAL = 0, AL_IBS_ESTADUAL = 0, ");
                        script.AppendLine(" VL_IBS_MUNICIPAL = 0, AL_IBS_MUNICIPAL = 0, ");
                        script.AppendLine($" PR_REDUCAO_ENT_GOV = {reducao.ToString().Replace(",", ".")} ");
                        script.AppendLine($" WHERE {campoCodigoRegistro} = {codigoLancamento} ");
                        script.AppendLine(string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND CD_ITEM = {numeroItem}");
                        _repositorio.Query(script.ToString());
                    }

                    // State or Federal District: the two reduced IBS rates are summed into IBS
                    // estadual, and CBS keeps its own reduced rate. Municipal IBS is zeroed. With
                    // the rates above, IBS estadual becomes 0.8+0.4 = 1.20 and CBS becomes 6.40.
                    if (empresa.TipoEnteGovernamental == (int)ETipoEnteGovernamental.Estado ||
                        empresa.TipoEnteGovernamental == (int)ETipoEnteGovernamental.DistritoFederal)
                    {
                        script.AppendLine($"UPDATE {tabela}");
                        script.AppendLine("SET");
                        script.AppendLine(" AL_EFETIVA_IBS_ESTADUAL = CAST (");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) AS DECIMAL(18,2)),");
                        script.AppendLine(" VL_IBS_ESTADUAL = CAST(( VL_BASE_IBS_ESTADUAL * (");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)) / 100) AS DECIMAL(18,2)) ,");
                        script.AppendLine(" AL_EFETIVA_CBS =  CAST(");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) AS DECIMAL(18,2)), ");
                        script.AppendLine(" VL_CBS = CAST ((VL_BASE_CBS *( ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)) / 100) AS DECIMAL(18,2)) ,");
                        script.AppendLine(" AL_EFETIVA_IBS_MUNICIPAL = 0 , ");
                        script.AppendLine(" VL_IBS_MUNICIPAL = 0 ,  AL_IBS_MUNICIPAL = 0 , ");
                        script.AppendLine($" PR_REDUCAO_ENT_GOV = {reducao.ToString().Replace(",", ".")} ");
                        script.AppendLine($" WHERE {campoCodigoRegistro} = {codigoLancamento} ");
                        script.AppendLine(string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND CD_ITEM = {numeroItem}");
                        _repositorio.Query(script.ToString());
                    }

                    // Municipality: mirrors the state branch, but the reduced IBS sum goes into
                    // IBS municipal and the state IBS is zeroed. Only one of the three branches
                    // can match, since each compares the same type against a different value.
                    if (empresa.TipoEnteGovernamental == (int)ETipoEnteGovernamental.Municipio)
                    {
                        script.AppendLine($"UPDATE {tabela}");
                        script.AppendLine("SET");
                        script.AppendLine(" AL_EFETIVA_IBS_MUNICIPAL = CAST (");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) AS DECIMAL(18,2)),");
                        script.AppendLine(" VL_IBS_MUNICIPAL = CAST(( VL_BASE_IBS_MUNICIPAL * (");
                        script.AppendLine($" (CASE WHEN AL_EFETIVA_IBS_ESTADUAL > 0 THEN AL_EFETIVA_IBS_ESTADUAL - (AL_EFETIVA_IBS_ESTADUAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_IBS_MUNICIPAL > 0 THEN AL_EFETIVA_IBS_MUNICIPAL - (AL_EFETIVA_IBS_MUNICIPAL * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)) / 100) AS DECIMAL(18,2)) ,");
                        script.AppendLine(" AL_EFETIVA_CBS =  CAST(");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END) AS DECIMAL(18,2)), ");
                        script.AppendLine(" VL_CBS = CAST ((VL_BASE_CBS *( ");
                        script.AppendLine($" + (CASE WHEN AL_EFETIVA_CBS > 0 THEN AL_EFETIVA_CBS - (AL_EFETIVA_CBS * {reducao.ToString().Replace(",", ".")}) ELSE 0 END)) / 100) AS DECIMAL(18,2)) ,");
                        script.AppendLine(" AL_EFETIVA_IBS_ESTADUAL = 0 , ");
                        script.AppendLine(" VL_IBS_ESTADUAL = 0 , AL_IBS_ESTADUAL = 0 , ");
                        script.AppendLine($" PR_REDUCAO_ENT_GOV = {reducao.ToString().Replace(",", ".")} ");
                        script.AppendLine($" WHERE {campoCodigoRegistro} = {codigoLancamento} ");
                        script.AppendLine(string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND CD_ITEM = {numeroItem}");
                        _repositorio.Query(script.ToString());
                    }

                    // The governmental rewrite changed item values again, so the header totals are
                    // re-summed a second time.
                    AtualizarBancoCabecalho(tabela, codigoLancamento);
                }
            }
        }

        /// <summary>
        /// Chooses which of IBS estadual, IBS municipal and CBS are calculated. The product's
        /// classification flags are used when product-level tributação is on and a classification
        /// was found; otherwise the natureza's flags are used.
        /// </summary>
        private ReformaTributariaRegrasCalcularDto ObterRegrasCalcularImpostosReforma(Cme natureza, MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria)
        {
            var temMaterialTributavel = _utilizaTributacaoIbsCbsProduto && materialClassificacaoTributaria != null;
            return new ReformaTributariaRegrasCalcularDto
            {
                CalculaIbsEstadual = temMaterialTributavel ? materialClassificacaoTributaria.IsCalcularIbsEstadual : natureza.CalcularIBSUf,
                CalculaIbsMunicipal = temMaterialTributavel ? materialClassificacaoTributaria.IsCalcularIbsMunicipal : natureza.CalcularIBSMunicipal,
                CalculaCbs = temMaterialTributavel ? materialClassificacaoTributaria.IsCalcularCbs : natureza.CalcularCBS,
            };
        }

        /// <summary>
        /// Finds the material's default IBS/CBS classification and sets
        /// _utilizaTributacaoIbsCbsProduto. The flag is cleared first, so an empty code, an unknown
        /// material or a material with no default classification all leave it false and return
        /// null. The code is parsed as long for the material lookup and as int for the
        /// classification lookup.
        /// </summary>
        private MaterialClassificacaoTributariaIbsCbs ObterMaterialClassificacaoTributaria(string codigoProduto, string tabela)
        {
            _utilizaTributacaoIbsCbsProduto = false;

            if (string.IsNullOrWhiteSpace(codigoProduto))
                return null;

            var material = _materialRepositorio.BuscarMaterial(long.Parse(codigoProduto));

            if (material == null)
                return null;

            // Only the entry marked IsPadrao counts. If several are marked, the first returned by
            // the repository wins.
            var tributos = _materialClassificacaoTributariaIbsCbsRepositorio.ObterPorIdMaterial(int.Parse(codigoProduto))
                .Where(x => x.IsPadrao).FirstOrDefault();

            if (tributos == null)
                return null;

            // The flag becomes true only if the material opts in and the table is not an
            // entry-note table. A material with a default classification on an entry note still
            // returns that classification, but with the flag off it is ignored downstream.
            _utilizaTributacaoIbsCbsProduto = material.UtilizaTributacaoIbsCbsProduto && !_tabelasNotasEntradas.Contains(tabela);

            return tributos;
        }

        /// <summary>
        /// Resolves the classification record used for deferral, regular-tax and credit rules. The
        /// product's classification id wins when product-level tributação is on and the id is
        /// positive; otherwise the natureza's id is used. With neither, the result is null and no
        /// code columns are written.
        /// </summary>
        private ClassificacaoTributaria ObterClassificacaoTributaria(MaterialClassificacaoTributariaIbsCbs material, Cme natureza, List<string> camposUpdate)
        {
            int idClassificacaoTributaria = 0;

            if (material != null && _utilizaTributacaoIbsCbsProduto)
            {
                idClassificacaoTributaria = material.CodigoClassificacaoTributariaIbsCbs;
            }

            if (natureza.CodigoClassificacaoTributariaIbsCbs.HasValue && idClassificacaoTributaria <= 0)
            {
                idClassificacaoTributaria = natureza.CodigoClassificacaoTributariaIbsCbs.Value;
            }

            if (idClassificacaoTributaria <= 0)
                return null;

            var classificacaoTributaria = _contabilidadeRepositorio.ObterClassificacaoIbsCbs(idClassificacaoTributaria);

            if (classificacaoTributaria != null)
            {
                // Both codes are written as quoted strings, so they are stored as text even when
                // they look numeric.
                camposUpdate.Add($"CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS = '{classificacaoTributaria.CodigoClassificacaoTributaria}'");
                camposUpdate.Add($"CD_CST_IBS_CBS = '{classificacaoTributaria.CodigoCstIbsCbs}'");
            }

            return classificacaoTributaria;
        }

        /// <summary>
        /// Recalculates every item and service line of one header record, then leaves the header
        /// totals re-summed. Each line goes through CalcularImpostos with its own natureza, and
        /// each of those calls also re-sums the header. A header with no lines still gets its
        /// totals reset from the empty tables through AtualizarBancoCabecalho.
        /// </summary>
        public void CalcularTotaisCabecalho(string tabelaCabecalho, string codigoRegistro, string codigoCliente)
        {
            if (string.IsNullOrEmpty(codigoRegistro)) return;

            codigoRegistro = FormatarCodigo(codigoRegistro);

            string tabelaItens = "";
            string tabelaServicos = "";
            IEnumerable<object> itens = Enumerable.Empty<object>();
            IEnumerable<object> servicos = Enumerable.Empty<object>();
            switch (tabelaCabecalho)
            {
                case "TBL_NOTAS_FATURAMENTO":
                    tabelaItens = "TBL_NOTAS_FATURAMENTO_ITENS";
                    tabelaServicos = "TBL_NOTAS_FATURAMENTO_SERVICOS";
                    // Items are loaded as typed entities only so that ProcessarItens can read
                    // their material, item and natureza codes by reflection.
                    itens = _repositorio.BuscarTodosPorQueryGerador<NotaFiscalItem>($@"CD_LANCAMENTO = {codigoRegistro}").ToList(); ;
                    servicos = _repositorio.BuscarTodosPorQueryGerador<NotaFiscalServicoItem>($@"CD_LANCAMENTO = {codigoRegistro}").ToList();
                    break;
                case "TBL_ORCAMENTOS":
                    tabelaItens = "TBL_ORCAMENTOS_ITENS";
                    tabelaServicos = "TBL_ORCAMENTOS_SERVICOS";
                    itens = _repositorio.BuscarTodosPorQueryGerador<OrcamentoItem>($@"CD_ORCAMENTO = {codigoRegistro}").ToList();
                    servicos = _repositorio.BuscarTodosPorQueryGerador<OrcamentoServico>($@"CD_ORCAMENTO = {codigoRegistro}").ToList();
                    break;
                case "TBL_PEDIDOS":
                    tabelaItens = "TBL_PEDIDOS_ITENS";
                    tabelaServicos = "TBL_PEDIDOS_SERVICOS";
                    itens = _repositorio.BuscarTodosPorQueryGerador<PedidoItem>($@"CD_PEDIDO = {codigoRegistro}").ToList();
                    servicos = _repositorio.BuscarTodosPorQueryGerador<PedidoServico>($@"CD_PEDIDO = {codigoRegistro}").ToList();
                    break;
                case "TBL_NOTAS_EMITIDAS":
                    tabelaItens = "TBL_NOTAS_EMITIDAS_ITENS";
                    tabelaServicos = "TBL_NOTAS_EMITIDAS_SERVICOS";
                    itens = _repositorio.BuscarTodosPorQueryGerador<OutrasNotasItem>($@"CD_NOTA = {codigoRegistro}").ToList();
                    servicos = _repositorio.BuscarTodosPorQueryGerador<OutrasNotasServico>($@"CD_NOTA = {codigoRegistro}").ToList();
                    break;
                // PDV has no service table. tabelaServicos stays empty, and the
                // AtualizarBancoCabecalho call for services returns without doing anything.
                case "TBL_PDV":
                    tabelaItens = "TBL_PDV_ITENS";
                    itens = _repositorio.BuscarTodosPorQueryGerador<PdvItens>($@"CD_PDV = {codigoRegistro}").ToList();
                    break;
                // A conhecimento is its own item row. The "services" table names the same table,
                // but no services are loaded, so the else branch re-sums it once more.
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE":
                    tabelaItens = "TBL_TRANSPORTES_CONHECIMENTO_FRETE";
                    tabelaServicos = "TBL_TRANSPORTES_CONHECIMENTO_FRETE";
                    itens = _repositorio.BuscarTodosPorQueryGerador<TransporteConhecimentoFrete>($@"CD_CONHECIMENTO = {codigoRegistro}").ToList();
                    break;
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS":
                    tabelaItens = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS";
                    tabelaServicos = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS";
                    itens = _repositorio.BuscarTodosPorQueryGerador<TransporteConhecimentoFreteOS>($@"CD_CONHECIMENTO = {codigoRegistro}").ToList();
                    break;
            }
            // With no lines, the header still gets its totals recomputed, so stale values from
            // deleted lines are cleared.
            if (itens.Any())
            {
                ProcessarItens(itens, tabelaItens, codigoRegistro, codigoCliente, "CodigoMaterial");
            }
            else
            {
                AtualizarBancoCabecalho(tabelaItens, codigoRegistro);
            }
            if (servicos.Any())
            {
                ProcessarItens(servicos, tabelaServicos, codigoRegistro, codigoCliente, "CodigoServico");
            }
            else
            {
                AtualizarBancoCabecalho(tabelaServicos, codigoRegistro);
            }
        }
     
        /// <summary>
        /// Computes a line's total value in C# from amounts already known: product value minus item
        /// and apportioned discounts and exempted ICMS, plus ICMS ST, monophasic ICMS retained,
        /// freight, insurance, other expenses, IPI and FCP ST. Example: product 100, item discount
        /// 10, freight 5, IPI 5 gives 100. A null input gives 0.
        /// </summary>
        public decimal CalcularValorItem(DadosCalcularValorItem dados)
        {
            if (dados == null) return 0;
            var totalItem = dados.ValorProduto - dados.ValorDescontoItem - dados.ValorDescontoRateado - dados.ValorIcmsDesonerado + dados.ValorIcmsSubstituicaoTributaria + 
                dados.ValorIcmsMonofasicoRetido + dados.ValorFrete + dados.ValorSeguro + dados.ValorOutrasDespesas + dados.ValorIpi + dados.ValorFcpSt;

            if(dados.DataEmissao != null)
            {
                // The reform taxes are added to the total only when an emission date exists and
                // its year reaches the threshold in the code. Without a date they are left out.
                if (dados.DataEmissao.Value.Year >= 2027)
                {
                    totalItem += dados.ValorIbsEstadual + dados.ValorIbsMunicipal + dados.ValorCbs + dados.ValorImpostoSeletivo;
                }
            }
            
            return totalItem;
        }

        /// <summary>
        /// Returns the natureza code for a material sold to a client from a branch. The *_DUF
        /// column is used when the client's state equals the state of the branch's entity, and the
        /// *_FUF column otherwise. All three codes are normalised first, and the client and branch
        /// codes must parse as integers.
        /// </summary>
        public int? BuscarNatureza(string codigoCliente, string codigoFilial, string codigoItem)
        {
            codigoCliente = FormatarCodigo(codigoCliente);
            codigoFilial = FormatarCodigo(codigoFilial);
            codigoItem = FormatarCodigo(codigoItem);
            var cidadeCliente = _buscaEntidadeServico.BuscarEntidadeCidade(Convert.ToInt32(codigoCliente));
            var cidadeEmpresa = _buscaEntidadeServico.BuscarEntidadeCidade(Convert.ToInt32(_repositorio.BuscarPorQuery<int>($@"SELECT CD_ENTIDADE FROM TBL_EMPRESAS_FILIAIS WHERE CD_FILIAL = {codigoFilial}")));
            int? codigoNatureza;
            if (cidadeCliente.CodigoEstado == cidadeEmpresa.CodigoEstado)
            {
                codigoNatureza = _repositorio.BuscarPorQuery<int?>($@"SELECT CD_CME_DUF FROM TBL_MATERIAIS WHERE CD_MATERIAL = {codigoItem}");
            }
            else
            {
                codigoNatureza = _repositorio.BuscarPorQuery<int?>($@"SELECT CD_CME_FUF FROM TBL_MATERIAIS WHERE CD_MATERIAL = {codigoItem}");
            }

            // When the material has no natureza of its own for that case, the per-company table is
            // consulted. It is keyed by the client code in CD_EMPRESA and by the material. Null is
            // returned if that also has none.
            if (codigoNatureza == null)
            {
                if (cidadeCliente.CodigoEstado == cidadeEmpresa.CodigoEstado)
                {
                    codigoNatureza = _repositorio.BuscarPorQuery<int?>($@"SELECT CD_CME_DUF FROM TBL_MATERIAIS_CME_EMPRESA WHERE CD_EMPRESA = {codigoCliente} AND CD_MATERIAL = {codigoItem}");
                }
                else
                {
                    codigoNatureza = _repositorio.BuscarPorQuery<int?>($@"SELECT CD_CME_FUF FROM TBL_MATERIAIS_CME_EMPRESA WHERE CD_EMPRESA = {codigoCliente} AND CD_MATERIAL = {codigoItem}");
                }
            }
            return codigoNatureza;
        }

        /// <summary>
        /// Returns the invalid-data message or an empty string for a transport conhecimento. It
        /// stays empty when reform tags are not generated for the company, when the conhecimento
        /// has no natureza, or when the natureza has no IBS/CBS classification. It returns the
        /// message only if the natureza has a classification and the conhecimento's CST or
        /// classification column is blank.
        /// </summary>
        public string ValidarDadosReformaTributariaCte(string tabela, int codigoConhecimento, int codigoEmpresa)
        {
            if (!GerarTagsReformaTributaria(codigoEmpresa))
            {
                return string.Empty;
            }

            var natureza = _repositorio.BuscarPorQuery<int?>($"SELECT CD_CME FROM {tabela} WHERE CD_CONHECIMENTO = {codigoConhecimento}");
            if (natureza == null)
            {
                return string.Empty;
            }

            // This reads the natureza's classification id from TBL_CME, not the value copied onto
            // the conhecimento, so the check depends on how the natureza is set up.
            var classificacaoTributariaIbscbs = _repositorio.BuscarPorQuery<int?>($"SELECT CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS FROM TBL_CME WHERE CD_CME = {natureza}");

            // Caso a classificação tributária da natureza seja "vazio", ignorar a mensagem e deixar salvar nota normalmente.
            if (classificacaoTributariaIbscbs == null)
            {
                return string.Empty;
            }

            var cstIbsCbs = _repositorio.BuscarPorQuery<string>($"SELECT CD_CST_IBS_CBS FROM {tabela} WHERE CD_CONHECIMENTO = {codigoConhecimento}");
            var classificacaoTributaria = _repositorio.BuscarPorQuery<string>($"SELECT CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS FROM {tabela} WHERE CD_CONHECIMENTO = {codigoConhecimento}");

            if (String.IsNullOrWhiteSpace(cstIbsCbs) || String.IsNullOrWhiteSpace(classificacaoTributaria))
            {
                return MensagemDadosReformaTributariaInvalidos;
            }

            return string.Empty;
        }

        /// <summary>
        /// Decides whether reform tags apply for a company. The system-wide setting must be on.
        /// From the threshold date in the code onward every company qualifies. Before that, every
        /// company qualifies except those with tax regime 1. A company with no regime (null)
        /// qualifies, since null differs from 1.
        /// </summary>
        private bool GerarTagsReformaTributaria(int codigoEmpresa)
        {
            var configuracaoPadraoSistema = _repositorio.BuscarPorQuery<bool>("SELECT TOP 1 X_UTILIZA_SCHEMAS_REFORMA_TRIBUTARIA FROM TBL_CONFIGURACOES_PADRAO_SISTEMA");

            if (!configuracaoPadraoSistema)
            {
                return false;
            }

            if (DateTime.Now.Date >= new DateTime(2027, 01, 01))
            {
                return true;
            }

            var regime = _repositorio.BuscarPorQuery<int?>($"SELECT NR_REGIME_TRIBUTACAO FROM TBL_EMPRESAS WHERE CD_EMPRESA = {codigoEmpresa}");

            const int simplesNacional = 1;
            return regime != simplesNacional;
        }

        /// <summary>
        /// Feeds every loaded line to CalcularImpostos. The material or service code is read
        /// through the named property, and the item number and natureza through CodigoItem and
        /// CodigoCme. A missing property gives null: a null natureza makes CalcularImpostos return
        /// at once, and a null product code skips the product lookup.
        /// </summary>
        private void ProcessarItens(IEnumerable<object> itens, string tabela, string codigoRegistro, string codigoCliente, string propriedadeCodigo)
        {
            foreach (var item in itens)
            {
                var type = item.GetType();
                var codigo = type.GetProperty(propriedadeCodigo)?.GetValue(item)?.ToString();
                var codigoItem = type.GetProperty("CodigoItem")?.GetValue(item)?.ToString();
                var codigoCme = type.GetProperty("CodigoCme")?.GetValue(item)?.ToString();

                // Only the required arguments are passed, so both manual-base flags take their
                // false defaults. A bulk recalculation always rebuilds bases from the row amounts.
                CalcularImpostos(tabela: tabela, 
                                    codigoLancamento: codigoRegistro, 
                                    codigoCliente: Convert.ToInt32(codigoCliente), 
                                    codigoProduto: codigo, 
                                    numeroItem: codigoItem, 
                                    codigoNatureza: codigoCme);
            }
        }

        /// <summary>
        /// Sums the reform columns of all lines belonging to one record into its header. Given an
        /// item or service table, the switch finds the header, the key column and both line tables,
        /// so items and services are summed together. An empty table name returns at once. The
        /// transport tables are their own header, so the sum runs over that single row.
        /// </summary>
        private void AtualizarBancoCabecalho(string tabela, string codigoLancamento)
        {
            if (string.IsNullOrEmpty(tabela)) return;

            var script = new StringBuilder();
            var tabelaCabecalho = "";
            var tabelaItens = "";
            var tabelaServico = "";
            var campoFiltro = "";

            switch (tabela)
            {
                case "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS":
                    tabelaCabecalho = "TBL_COMPRAS_NOTAFISCAL_ENTRADA";
                    campoFiltro = "CD_ENTRADA";
                    tabelaItens = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS";
                    tabelaServico = "";
                    break;
                case "TBL_NOTAS_FATURAMENTO_ITENS":
                case "TBL_NOTAS_FATURAMENTO_SERVICOS":
                    tabelaCabecalho = "TBL_NOTAS_FATURAMENTO";
                    campoFiltro = "CD_LANCAMENTO";
                    tabelaItens = "TBL_NOTAS_FATURAMENTO_ITENS";
                    tabelaServico = "TBL_NOTAS_FATURAMENTO_SERVICOS";
                    break;
                case "TBL_ORCAMENTOS_ITENS":
                case "TBL_ORCAMENTOS_SERVICOS":
                    tabelaCabecalho = "TBL_ORCAMENTOS";
                    campoFiltro = "CD_ORCAMENTO";
                    tabelaItens = "TBL_ORCAMENTOS_ITENS";
                    tabelaServico = "TBL_ORCAMENTOS_SERVICOS";
                    break;
                case "TBL_PEDIDOS_ITENS":
                case "TBL_PEDIDOS_SERVICOS":
                    tabelaCabecalho = "TBL_PEDIDOS";
                    campoFiltro = "CD_PEDIDO";
                    tabelaItens = "TBL_PEDIDOS_ITENS";
                    tabelaServico = "TBL_PEDIDOS_SERVICOS";
                    break;
                case "TBL_NOTAS_EMITIDAS_ITENS":
                case "TBL_NOTAS_EMITIDAS_SERVICOS":
                    tabelaCabecalho = "TBL_NOTAS_EMITIDAS";
                    campoFiltro = "CD_NOTA";
                    tabelaItens = "TBL_NOTAS_EMITIDAS_ITENS";
                    tabelaServico = "TBL_NOTAS_EMITIDAS_SERVICOS";
                    break;
                case "TBL_PDV_ITENS":
                    tabelaCabecalho = "TBL_PDV";
                    campoFiltro = "CD_PDV";
                    tabelaItens = "TBL_PDV_ITENS";
                    tabelaServico = "";
                    break;
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE":
                    tabelaCabecalho = "TBL_TRANSPORTES_CONHECIMENTO_FRETE";
                    campoFiltro = "CD_CONHECIMENTO";
                    tabelaItens = "TBL_TRANSPORTES_CONHECIMENTO_FRETE";
                    tabelaServico = "";
                    break;
                case "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS":
                    tabelaCabecalho = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS";
                    campoFiltro = "CD_CONHECIMENTO";
                    tabelaItens = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS";
                    tabelaServico = "";
                    break;
            }

            // Eleven separate SUM queries, one per column, share the same "key = code" filter.
            // Each result is written to the header with a dot decimal separator.
            var vlCbs = CalcularSomaValor("VL_CBS", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlBaseCbs = CalcularSomaValor("VL_BASE_CBS", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlIbsEstadual = CalcularSomaValor("VL_IBS_ESTADUAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlBaseIbsEstadual = CalcularSomaValor("VL_BASE_IBS_ESTADUAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlIbsMunicipal = CalcularSomaValor("VL_IBS_MUNICIPAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlBaseIbsMunicipal = CalcularSomaValor("VL_BASE_IBS_MUNICIPAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlImpostoSeletivo = CalcularSomaValor("VL_IMPOSTO_SELETIVO", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlBaseImpostoSeletivo = CalcularSomaValor("VL_BASE_IMPOSTO_SELETIVO", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlDiferimentoCbs = CalcularSomaValor("VL_DIFERIMENTO_CBS", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlDiferimentoIbsEstadual = CalcularSomaValor("VL_DIFERIMENTO_IBS_ESTADUAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            var vlDiferimentoIbsMunicipal = CalcularSomaValor("VL_DIFERIMENTO_IBS_MUNICIPAL", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
            script.AppendLine("UPDATE " + tabelaCabecalho);
            script.AppendLine(" SET");
            script.AppendLine("VL_CBS = " + vlCbs.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_BASE_CBS = " + vlBaseCbs.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_IBS_ESTADUAL = " + vlIbsEstadual.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_BASE_IBS_ESTADUAL = " + vlBaseIbsEstadual.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_IBS_MUNICIPAL = " + vlIbsMunicipal.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_BASE_IBS_MUNICIPAL = " + vlBaseIbsMunicipal.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_IMPOSTO_SELETIVO = " + vlImpostoSeletivo.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_BASE_IMPOSTO_SELETIVO = " + vlBaseImpostoSeletivo.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_DIFERIMENTO_CBS = " + vlDiferimentoCbs.ToString().Replace(",", ".") + ", ");
            script.AppendLine("VL_DIFERIMENTO_IBS_MUNICIPAL = " + vlDiferimentoIbsMunicipal.ToString().Replace(",", ".") + ", ");
            // The last base assignment has no trailing comma. The crédito presumido block below
            // therefore starts with its own comma before adding its two columns.
            script.AppendLine("VL_DIFERIMENTO_IBS_ESTADUAL = " + vlDiferimentoIbsEstadual.ToString().Replace(",", "."));

            // Credit columns exist only on the invoice and emitted-note tables. Adding them for
            // other headers would name columns those tables do not have.
            if (_tabelasContemCreditoPresumido.Contains(tabelaItens) || _tabelasContemCreditoPresumido.Contains(tabelaServico))
            {
                var vlCreditoPresumidoIbs = CalcularSomaValor("VL_CREDITO_PRESUMIDO_IBS", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
                var vlCreditoPresumidoCbs = CalcularSomaValor("VL_CREDITO_PRESUMIDO_CBS", tabelaItens, tabelaServico, campoFiltro + " = " + codigoLancamento);
                script.Append(",");
                script.AppendLine("VL_CREDITO_PRESUMIDO_IBS = " + vlCreditoPresumidoIbs.ToString().Replace(",", ".") + ",");
                script.AppendLine("VL_CREDITO_PRESUMIDO_CBS = " + vlCreditoPresumidoCbs.ToString().Replace(",", "."));
            }

            script.AppendLine("WHERE " + campoFiltro + " = " + codigoLancamento);
            _repositorio.Query(script.ToString());
        }

        /// <summary>
        /// OUTER APPLY keeps the natureza row even when it has no classification or the
        /// classification has no reduction. ISNULL then turns that into 0. Example: a natureza with
        /// a 60% CBS reduction returns 60, and a natureza without a classification returns 0.
        /// </summary>
        private decimal BuscarReducaoCBSNatureza(int codigoNatureza)
        {
            return _repositorio.BuscarPorQuery<decimal>("SELECT ISNULL(CT.NR_PERCENTUAL_REDUCAO_CBS, 0) AS NR_PERCENTUAL_REDUCAO_CBS " +
                "FROM TBL_CME C " +
                "OUTER APPLY(SELECT NR_PERCENTUAL_REDUCAO_CBS FROM TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS " +
                $"WHERE CD_ID = C.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS) CT WHERE C.CD_CME = {codigoNatureza}");
        }
        /// <summary>
        /// Same lookup as BuscarReducaoCBSNatureza, for the state IBS reduction percentage.
        /// </summary>
        private decimal BuscarReducaoIBSEstadualNatureza(int codigoNatureza)
        {
            return _repositorio.BuscarPorQuery<decimal>("SELECT ISNULL(CT.NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL, 0) AS NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL " +
                "  FROM TBL_CME C " +
                "OUTER APPLY(SELECT NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL FROM TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS  " +
                $"  WHERE CD_ID = C.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS) CT WHERE C.CD_CME = {codigoNatureza}");
        }

        /// <summary>
        /// Same lookup as BuscarReducaoCBSNatureza, for the municipal IBS reduction percentage.
        /// </summary>
        private decimal BuscarReducaoIBSMunicipalNatureza(int codigoNatureza)
        {
            return _repositorio.BuscarPorQuery<decimal>("SELECT ISNULL(CT.NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL, 0) AS NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL " +
                " FROM TBL_CME C " +
                "OUTER APPLY(SELECT NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL FROM TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS " +
                $" WHERE CD_ID = C.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS) CT WHERE C.CD_CME = {codigoNatureza}");
        }

        /// <summary>
        /// Reads one reduction percentage column from the material's default classification
        /// (X_PADRAO = 1). The column name is passed in by the callers as a constant. The LEFT JOIN
        /// plus ISNULL yields 0 when the classification row lacks the value.
        /// </summary>
        private decimal BuscarReducaoTributos(int codigoMaterial, string campo)
        {
            var sqlPersonalizado = new StringBuilder();
            sqlPersonalizado.AppendLine($"SELECT ISNULL({campo}, 0) AS {campo} " +
                $"FROM TBL_MATERIAL_CLASSIFICACAO_TRIBUTARIA_IBS_CBS");
            sqlPersonalizado.AppendLine($"LEFT JOIN TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS ON " +
                $"TBL_MATERIAL_CLASSIFICACAO_TRIBUTARIA_IBS_CBS.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS = TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS.CD_ID");
            sqlPersonalizado.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial} AND X_PADRAO = 1");

            return _repositorio.BuscarPorQuery<decimal>(sqlPersonalizado.ToString());
        }


        /// <summary>
        /// Returns the SUM of one column over a record's lines. With no service table, only the
        /// item table is summed. With one, both sums are wrapped in COALESCE so a side with no
        /// lines counts as 0.
        /// </summary>
        private decimal CalcularSomaValor(string campo, string tabelaItens, string tabelaServicos, string filtro)
        {
            var ignorarCamposOrcamento = new[] { "VL_CREDITO_PRESUMIDO_IBS", "VL_CREDITO_PRESUMIDO_CBS" };
            // Cancelled budget items are left out of the sum. The filter is applied only in the
            // two-table query, which is the one used for budgets because they always have a
            // service table.
            var condicaoOrcamento = tabelaItens == "TBL_ORCAMENTOS_ITENS" ? "AND X_CANCELADO = 0" : string.Empty;

            if (string.IsNullOrEmpty(tabelaServicos))
            {
                return _repositorio.BuscarPorQuery<decimal>("SELECT SUM(" + campo + ") FROM " + tabelaItens + " WHERE " + filtro);
            }

            // The credit columns skip the services side, so their header total comes from item
            // lines only.
            return _repositorio.BuscarPorQuery<decimal>("SELECT COALESCE((SELECT SUM(" + campo + ") FROM " + tabelaItens + " WHERE " + filtro + " " + condicaoOrcamento + "), 0) "
                + (ignorarCamposOrcamento.Contains(campo) ? string.Empty : "+ COALESCE((SELECT SUM(" + campo + ") FROM " + tabelaServicos + " WHERE " + filtro + "), 0) AS VL_TOTAL")
            );
        }

        /// <summary>
        /// Computes Imposto Seletivo for the row when the natureza enables it. The base is the
        /// table's expression, or the natureza's custom rule, with the IS term stripped so the tax
        /// is not part of its own base. The rate comes from the material, and the amount is written
        /// to the row at once. Example: base 200.00 and rate 5 give 10.00.
        /// </summary>
        private decimal CalcularImpostoSeletivo(string tabela, string campoCodigoRegistro, string codigoLancamento, string codigoProduto, string numeroItem, List<string> camposUpdate, string regraCalculo, string campoItem, Cme natureza)
        {
            decimal valorBaseImpostoSeletivo = 0;
            decimal aliquotaImpostoSeletivo = 0;
            decimal valorImpostoSeletivo = 0;
            if (natureza.CalcularImpostoSeletivo)
            {
                // The SELECT and the immediate UPDATE match the row by material or service code
                // and item number. Transport rows get no extra filter.
                var campoFiltroItemQuery = string.IsNullOrEmpty(campoItem) ? "" : $"AND {campoItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";

                if (!string.IsNullOrEmpty(natureza.DescricaoRegraBaseImpostoSeletivo))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseImpostoSeletivo);
                }

                // Removes the "± ISNULL(VL_IMPOSTO_SELETIVO, 0)" term together with its sign and
                // surrounding spaces. For example "(A) - (B) + ISNULL(VL_IMPOSTO_SELETIVO, 0)"
                // becomes "(A) - (B)". A rule spelled differently keeps its IS term.
                var regraCalculoImpostoSeletivo = Regex.Replace(regraCalculo, @"\s*[+-]\s*ISNULL\(VL_IMPOSTO_SELETIVO, \s*0\)", "");
                valorBaseImpostoSeletivo = _repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculoImpostoSeletivo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoFiltroItemQuery);
                // Services and transport rows have no product code, so their rate is 0 and the tax
                // comes out 0 even when the natureza enables it.
                aliquotaImpostoSeletivo = (string.IsNullOrEmpty(codigoProduto) ? 0 : _repositorio.BuscarPorQuery<decimal>($"SELECT NR_PERCENTUAL_IMPOSTO_SELETIVO FROM TBL_MATERIAIS WHERE CD_MATERIAL = {codigoProduto}"));
                valorImpostoSeletivo = Math.Round(valorBaseImpostoSeletivo * (aliquotaImpostoSeletivo / 100), 2);

                // Written straight away, not through camposUpdate, so the IBS/CBS base SELECTs
                // that follow already include the new IS amount in the row.
                _repositorio.Query($"UPDATE {tabela} SET VL_IMPOSTO_SELETIVO = {valorImpostoSeletivo.ToString().Replace(",", ".")} WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoFiltroItemQuery);
            }
            // These three are appended in every case, so a natureza without Imposto Seletivo
            // resets the base, rate and amount to 0 in the final UPDATE.
            camposUpdate.Add($"VL_BASE_IMPOSTO_SELETIVO = {valorBaseImpostoSeletivo.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_IMPOSTO_SELETIVO = {aliquotaImpostoSeletivo.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_IMPOSTO_SELETIVO = {valorImpostoSeletivo.ToString().Replace(",", ".")}");
            return valorImpostoSeletivo;
        }

        /// <summary>
        /// Computes state IBS for the row when regrasCalcular allows it. Base from the SQL
        /// expression (or the natureza's custom rule when product-level tributação is off), rounded
        /// to 2 places. Default rate from the client's state. Reduction from the product's default
        /// classification or from the natureza. Deferral from the classification. All results are
        /// appended to camposUpdate; when the tax is off they are zeros.
        /// </summary>
        private void CalcularIbsEstadual(
                                string tabela,
                                string campoCodigoRegistro,
                                string codigoLancamento,
                                string codigoProduto,
                                string numeroItem,
                                decimal valorBaseImpostoSeletivo,
                                object codigoEstadoCliente,
                                List<string> camposUpdate,
                                string regraCalculo,
                                string campoFiltroItem,
                                Cme natureza,
                                ReformaTributariaRegrasCalcularDto regrasCalcular,
                                ClassificacaoTributaria classificacaoTributaria = null,
                                bool alteracaoManual = false,
                                MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria = null
                        )
        {
            decimal baseCalculo = 0;
            decimal aliquotaPadrao = 0;
            decimal valorImposto = 0;
            decimal reducaoAliquota = 0;
            decimal aliquotaEfetivaCalculo = 0;
            decimal percentualDiferido = 0;
            decimal valorImpostoDiferido = 0;
            if (regrasCalcular.CalculaIbsEstadual)
            {
                var campoItem = string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND {campoFiltroItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";

                if (!_utilizaTributacaoIbsCbsProduto && !string.IsNullOrEmpty(natureza.DescricaoRegraBaseIBSCBS))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseIBSCBS);
                }

                baseCalculo = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadrao = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_IBS_ESTADUAL FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {codigoEstadoCliente}");
                reducaoAliquota = BuscarReducaoIBSEstadualNatureza(natureza.CodigoCme);
                baseCalculo = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadrao = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_IBS_ESTADUAL FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {codigoEstadoCliente}");
                if (_utilizaTributacaoIbsCbsProduto && materialClassificacaoTributaria != null)
                {
                    reducaoAliquota = BuscarReducaoTributos(materialClassificacaoTributaria.CodigoMaterial, "NR_PERCENTUAL_REDUCAO_IBS_ESTADUAL");
                }
                else
                {
                    reducaoAliquota = BuscarReducaoIBSEstadualNatureza(natureza.CodigoCme);
                }
                // The effective rate applies the reduction as a percentage of the default rate.
                // Example: default 10 and reduction 40 give 10 - 10*0.40 = 6.
                aliquotaEfetivaCalculo = aliquotaPadrao - (aliquotaPadrao * (reducaoAliquota / 100));
                // With deferral, part of the tax is set aside. Example: base 200 at 6% is 12.00; a
                // 50% deferral makes the deferred amount 6.00, and the tax written is 12.00 - 6.00
                // = 6.00.
                if (classificacaoTributaria?.XDiferimento == true)
                {
                    percentualDiferido = classificacaoTributaria.NumeroPercentualDiferimentoIbs;
                    valorImpostoDiferido = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) * (percentualDiferido / 100), 2);
                }
                valorImposto = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) - valorImpostoDiferido, 2);
            }

            // The base is written here only when a classification exists and does not mark the tax
            // as regular. A regular classification has CalcularTributoRegular write the base
            // instead, which keeps each base column to one assignment. With no classification,
            // neither method writes it and the stored base remains.
            if (classificacaoTributaria?.XTributoRegular == false)
            {
                camposUpdate.Add($"VL_BASE_IBS_ESTADUAL = {baseCalculo.ToString().Replace(",", ".")}");
            }
            camposUpdate.Add($"AL_IBS_ESTADUAL = {aliquotaPadrao.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_IBS_ESTADUAL = {valorImposto.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_EFETIVA_IBS_ESTADUAL = {aliquotaEfetivaCalculo.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_REDUCAO_IBS_ESTADUAL = {reducaoAliquota.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_DIFERIMENTO_IBS_ESTADUAL = {valorImpostoDiferido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_DIFERIMENTO_IBS_ESTADUAL = {percentualDiferido.ToString().Replace(",", ".")}");
        }

        /// <summary>
        /// Same flow as CalcularIbsEstadual for CBS. The default rate is AL_CBS of the client's
        /// state, and the reduction is the CBS percentage of the product classification or the
        /// natureza.
        /// </summary>
        private void CalcularCbsEstadual(
                                string tabela,
                                string campoCodigoRegistro,
                                string codigoLancamento,
                                string codigoProduto,
                                string numeroItem,
                                decimal valorBaseImpostoSeletivo,
                                object codigoEstadoCliente,
                                List<string> camposUpdate,
                                string regraCalculo,
                                string campoFiltroItem,
                                Cme natureza,
                                ReformaTributariaRegrasCalcularDto regrasCalcular,
                                ClassificacaoTributaria classificacaoTributaria = null,
                                bool alteracaoManual = false,
                                Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros.MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria = null
                                )
        {
            decimal baseCalculo = 0;
            decimal aliquotaPadrao = 0;
            decimal valorImposto = 0;
            decimal reducaoAliquota = 0;
            decimal aliquotaEfetivaCalculo = 0;
            decimal percentualDiferido = 0;
            decimal valorImpostoDiferido = 0;
            if (regrasCalcular.CalculaCbs)
            {
                var campoItem = string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND {campoFiltroItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";

                if (!_utilizaTributacaoIbsCbsProduto && !string.IsNullOrEmpty(natureza.DescricaoRegraBaseIBSCBS))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseIBSCBS);
                }

                baseCalculo = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadrao = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_CBS FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {codigoEstadoCliente}");
                if (_utilizaTributacaoIbsCbsProduto && materialClassificacaoTributaria != null)
                {
                    reducaoAliquota =  BuscarReducaoTributos(materialClassificacaoTributaria.CodigoMaterial, "NR_PERCENTUAL_REDUCAO_CBS");
                }
                else
                {
                    reducaoAliquota = BuscarReducaoCBSNatureza(natureza.CodigoCme);
                }
                aliquotaEfetivaCalculo = aliquotaPadrao - (aliquotaPadrao * (reducaoAliquota / 100));
                // The deferral percentage here is taken from NumeroPercentualDiferimentoIbs, the
                // same property the IBS methods use.
                if (classificacaoTributaria?.XDiferimento == true)
                {
                    percentualDiferido = classificacaoTributaria.NumeroPercentualDiferimentoIbs;
                    valorImpostoDiferido = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) * (percentualDiferido / 100), 2);
                }
                valorImposto = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) - valorImpostoDiferido, 2);
            }

            if (classificacaoTributaria?.XTributoRegular == false)
            {
                camposUpdate.Add($"VL_BASE_CBS = {baseCalculo.ToString().Replace(",", ".")}");
            }
            camposUpdate.Add($"AL_CBS = {aliquotaPadrao.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_CBS = {valorImposto.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_EFETIVA_CBS = {aliquotaEfetivaCalculo.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_REDUCAO_CBS = {reducaoAliquota.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_DIFERIMENTO_CBS  = {valorImpostoDiferido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_DIFERIMENTO_CBS  = {percentualDiferido.ToString().Replace(",", ".")}");
        }

        /// <summary>
        /// Same flow as CalcularIbsEstadual for municipal IBS. The default rate comes from the
        /// client's city in TBL_ENDERECO_CIDADES, so a client without a city record gets whatever
        /// the query returns for a null code.
        /// </summary>
        private void CalcularIbsMunicipal(
                                string tabela,
                                string campoCodigoRegistro,
                                string codigoLancamento,
                                string codigoProduto,
                                string numeroItem,
                                decimal valorBaseImpostoSeletivo,
                                object codigoCidadeCliente,
                                List<string> camposUpdate,
                                string regraCalculo,
                                string campoFiltroItem,
                                Cme natureza,
                                ReformaTributariaRegrasCalcularDto regrasCalcular,
                                ClassificacaoTributaria classificacaoTributaria = null,
                                bool alteracaoManual = false,
                                Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros.MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria = null)
        {
            decimal baseCalculo = 0;
            decimal aliquotaPadrao = 0;
            decimal valorImposto = 0;
            decimal reducaoAliquota = 0;
            decimal aliquotaEfetivaCalculo = 0;
            decimal percentualDiferido = 0;
            decimal valorImpostoDiferido = 0;

            if (regrasCalcular.CalculaIbsMunicipal)
            {
                var campoItem = string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND {campoFiltroItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";

                if (!_utilizaTributacaoIbsCbsProduto && !string.IsNullOrEmpty(natureza.DescricaoRegraBaseIBSCBS))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseIBSCBS);
                }

                baseCalculo = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadrao = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_IBS_MUNICIPAL FROM TBL_ENDERECO_CIDADES WHERE CD_CIDADE = {codigoCidadeCliente}");

                if (_utilizaTributacaoIbsCbsProduto && materialClassificacaoTributaria != null)
                {
                    reducaoAliquota =  BuscarReducaoTributos(materialClassificacaoTributaria.CodigoMaterial, "NR_PERCENTUAL_REDUCAO_IBS_MUNICIPAL");
                }
                else
                {
                    reducaoAliquota = BuscarReducaoIBSMunicipalNatureza(natureza.CodigoCme);
                }
                aliquotaEfetivaCalculo = aliquotaPadrao - (aliquotaPadrao * (reducaoAliquota / 100));
                // This first amount is computed before any deferral; the recomputation after the
                // deferral block is the value that is kept.
                valorImposto = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) - valorImpostoDiferido, 2);

                if (classificacaoTributaria?.XDiferimento == true)
                {
                    percentualDiferido = classificacaoTributaria.NumeroPercentualDiferimentoIbs;
                    valorImpostoDiferido = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) * (percentualDiferido / 100), 2);
                }
                valorImposto = Math.Round((baseCalculo * (aliquotaEfetivaCalculo / 100)) - valorImpostoDiferido, 2);
            }

            if (classificacaoTributaria?.XTributoRegular == false)
            {
                camposUpdate.Add($"VL_BASE_IBS_MUNICIPAL = {baseCalculo.ToString().Replace(",", ".")}");
            }
            camposUpdate.Add($"AL_IBS_MUNICIPAL = {aliquotaPadrao.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_IBS_MUNICIPAL = {valorImposto.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_EFETIVA_IBS_MUNICIPAL = {aliquotaEfetivaCalculo.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_REDUCAO_IBS_MUNICIPAL = {reducaoAliquota.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_DIFERIMENTO_IBS_MUNICIPAL  = {valorImpostoDiferido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_DIFERIMENTO_IBS_MUNICIPAL  = {percentualDiferido.ToString().Replace(",", ".")}");
        }

        /// <summary>
        /// Fills the "regular" columns: full-rate IBS municipal, IBS estadual and CBS with no
        /// reduction and no deferral. They are computed only when the classification is marked as
        /// regular tax. In that case the three base columns are written here, not in the per-tax
        /// methods. Otherwise the regular columns are reset to 0.
        /// </summary>
        private void CalcularTributoRegular(
                                string tabela,
                                string campoCodigoRegistro,
                                string codigoLancamento,
                                string codigoProduto,
                                string numeroItem,
                                decimal valorBaseImpostoSeletivo,
                                object codigoCidadeCliente,
                                object codigoEstadoCliente,
                                List<string> camposUpdate,
                                string regraCalculo,
                                string campoFiltroItem,
                                Cme natureza,
                                ClassificacaoTributaria classificacaoTributaria = null,
                                MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria = null)
        {
            var campoItem = string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND {campoFiltroItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";
            decimal baseCalculoIbsMunicipal = 0;
            decimal baseCalculoIbsEstadual = 0;
            decimal baseCalculoCbs = 0;
            decimal aliquotaPadraoIbsMunicipal = 0;
            decimal valorImpostoIbsMunicipal = 0;
            decimal aliquotaPadraoIbsEstadual = 0;
            decimal valorImpostoIbsEstadual = 0;
            decimal aliquotaPadraoCbs = 0;
            decimal valorImpostoCbs = 0;

            // A null classification counts as not regular, so only the zero values are appended.
            if (classificacaoTributaria?.XTributoRegular == true)
            {
                if (!_utilizaTributacaoIbsCbsProduto && !string.IsNullOrEmpty(natureza.DescricaoRegraBaseIBSCBS))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseIBSCBS);
                }

                baseCalculoIbsMunicipal = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadraoIbsMunicipal = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_IBS_MUNICIPAL FROM TBL_ENDERECO_CIDADES WHERE CD_CIDADE = {codigoCidadeCliente}");
                baseCalculoIbsEstadual = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadraoIbsEstadual = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_IBS_ESTADUAL FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {codigoEstadoCliente}");
                baseCalculoCbs = Math.Round(_repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoItem), 2);
                aliquotaPadraoCbs = _repositorio.BuscarPorQuery<decimal>($@"SELECT AL_CBS FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {codigoEstadoCliente}");
                // Example: base 150.00 with municipal 1, state 2 and CBS 8.8 gives 1.50, 3.00 and
                // 13.20, each rounded to 2 places.
                valorImpostoIbsMunicipal = Math.Round(baseCalculoIbsMunicipal * (aliquotaPadraoIbsMunicipal / 100), 2);
                valorImpostoIbsEstadual = Math.Round(baseCalculoIbsEstadual * (aliquotaPadraoIbsEstadual / 100), 2);
                valorImpostoCbs = Math.Round(baseCalculoCbs * (aliquotaPadraoCbs / 100), 2);

                camposUpdate.Add($"VL_BASE_IBS_ESTADUAL = {baseCalculoIbsEstadual.ToString().Replace(",", ".")}");
                camposUpdate.Add($"VL_BASE_IBS_MUNICIPAL = {baseCalculoIbsMunicipal.ToString().Replace(",", ".")}");
                camposUpdate.Add($"VL_BASE_CBS = {baseCalculoCbs.ToString().Replace(",", ".")}");
            }

            camposUpdate.Add($"AL_IBS_MUNICIPAL_REGULAR = {aliquotaPadraoIbsMunicipal.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_IBS_MUNICIPAL_REGULAR = {valorImpostoIbsMunicipal.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_IBS_ESTADUAL_REGULAR = {aliquotaPadraoIbsEstadual.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_IBS_ESTADUAL_REGULAR = {valorImpostoIbsEstadual.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_CBS_REGULAR = {aliquotaPadraoCbs.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_CBS_REGULAR = {valorImpostoCbs.ToString().Replace(",", ".")}");
        }

        /// <summary>
        /// Computes crédito presumido for the row. The classification and the natureza must both
        /// allow it and the natureza must carry a credit code. Otherwise the code is still stored
        /// and every base, rate and value column is zeroed. The IBS and CBS rates come from the
        /// natureza's credit record and apply to one shared base.
        /// </summary>
        private void CalcularCreditoPresumido(
                                string tabela,
                                string campoCodigoRegistro,
                                string codigoLancamento,
                                string codigoProduto,
                                string numeroItem,
                                decimal valorBaseImpostoSeletivo,
                                List<string> camposUpdate,
                                string regraCalculo,
                                string campoFiltroItem,
                                Cme natureza,
                                ClassificacaoTributaria classificacaoTributaria = null,
                                bool alteracaoManual = false,
                                Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros.MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributaria = null
                        )
        {
            // A natureza whose credit code is 0 stores SQL NULL in CD_CREDITO_PRESUMIDO_IBS_CBS
            // rather than 0.
            string codigoCreditoPresumidoNatureza = (natureza?.CodigoCreditoPresumidoIbsCbs != 0 ? natureza?.CodigoCreditoPresumidoIbsCbs.ToString() : "NULL");
            bool classificacaoPossuiRegraCreditoPresumido = classificacaoTributaria?.XCreditoPresumido ?? false;
            bool naturezaPossuiRegraCreditoPresumido = natureza?.UtilizaCreditoPresumidoIbsCbs ?? false;
            if (!classificacaoPossuiRegraCreditoPresumido || !naturezaPossuiRegraCreditoPresumido)
            {
                camposUpdate.Add($"CD_CREDITO_PRESUMIDO_IBS_CBS = {codigoCreditoPresumidoNatureza}");
                camposUpdate.Add($"VL_BASE_CREDITO_PRESUMIDO_IBS_CBS = {0}");
                camposUpdate.Add($"AL_CREDITO_PRESUMIDO_IBS = {0}");
                camposUpdate.Add($"VL_CREDITO_PRESUMIDO_IBS = {0}");
                camposUpdate.Add($"AL_CREDITO_PRESUMIDO_CBS = {0}");
                camposUpdate.Add($"VL_CREDITO_PRESUMIDO_CBS = {0}");
                return;
            }
            string campoFiltroItemQuery = string.IsNullOrEmpty(campoFiltroItem) ? "" : $"AND {campoFiltroItem} = {codigoProduto} AND CD_ITEM = {numeroItem}";

            // With product-level tributação the base expression chosen by CalcularImpostos is used
            // as is. Otherwise a custom natureza rule takes over. Failing that, outside manual
            // edits and entry notes, the IS term is replaced by the IS amount just computed.
            if (!_utilizaTributacaoIbsCbsProduto)
            {
                if (!string.IsNullOrEmpty(natureza.DescricaoRegraBaseIBSCBS))
                {
                    regraCalculo = AplicarSubstituicoesRegrasPersonalizadas(tabela, natureza.DescricaoRegraBaseIBSCBS);
                }
                else if (!alteracaoManual && !_tabelasNotasEntradas.Contains(tabela))
                {
                    // Example: with an IS amount of 12.50, "(A) - (B) +
                    // ISNULL(VL_IMPOSTO_SELETIVO, 0)" becomes "(A) - (B) + 12.50". The amount is
                    // taken from memory instead of the column.
                    regraCalculo = Regex.Replace(regraCalculo, @"\s*[+-]\s*ISNULL\(VL_IMPOSTO_SELETIVO, \s*0\)", "") + $" + {valorBaseImpostoSeletivo.ToString().Replace(",", ".")}";
                }
            }

            var aliquotaIbsCreditoPresumido = _repositorio.BuscarPorQuery<decimal>($"SELECT NR_PERCENTUAL_CREDITO_PRESUMIDO_IBS FROM TBL_CREDITO_PRESUMIDO_IBS_CBS WHERE CD_ID = {natureza.CodigoCreditoPresumidoIbsCbs}");
            var aliquotaCbsCreditoPresumido = _repositorio.BuscarPorQuery<decimal>($"SELECT NR_PERCENTUAL_CREDITO_PRESUMIDO_CBS FROM TBL_CREDITO_PRESUMIDO_IBS_CBS WHERE CD_ID = {natureza.CodigoCreditoPresumidoIbsCbs}");
            // The base is not rounded. Both credit amounts are base times rate over 100 at full
            // decimal precision; for example base 300 with IBS rate 2 gives 6.
            var baseCalculoCreditoPresumido = _repositorio.BuscarPorQuery<decimal>("SELECT " + regraCalculo + " FROM " + tabela + $" WHERE {campoCodigoRegistro} = {codigoLancamento} " + campoFiltroItemQuery);
            var valorCreditoIbs = baseCalculoCreditoPresumido * (aliquotaIbsCreditoPresumido / 100);

            camposUpdate.Add($"CD_CREDITO_PRESUMIDO_IBS_CBS = {codigoCreditoPresumidoNatureza}");
            camposUpdate.Add($"VL_BASE_CREDITO_PRESUMIDO_IBS_CBS = {baseCalculoCreditoPresumido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_CREDITO_PRESUMIDO_IBS = {aliquotaIbsCreditoPresumido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_CREDITO_PRESUMIDO_IBS = {(valorCreditoIbs).ToString().Replace(",", ".")}");
            camposUpdate.Add($"AL_CREDITO_PRESUMIDO_CBS = {aliquotaCbsCreditoPresumido.ToString().Replace(",", ".")}");
            camposUpdate.Add($"VL_CREDITO_PRESUMIDO_CBS = {(baseCalculoCreditoPresumido * (aliquotaCbsCreditoPresumido / 100)).ToString().Replace(",", ".")}");
        }
        
        /// <summary>
        /// Normalises a numeric code: null, empty or whitespace input comes back unchanged.
        /// Anything else is parsed as a 64-bit integer with invariant culture, which allows
        /// surrounding spaces and a sign, then printed back, e.g. " +42 " becomes "42". Non-integer
        /// text throws.
        /// </summary>
        private static string FormatarCodigo(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return valor;

            return long.Parse(valor, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a natureza's custom base rule into a SQL expression for the given table. Line
        /// breaks and '@' are removed and commas become decimal points. Some field names are
        /// renamed to the table's columns, and any identifier that is not a column of the table
        /// becomes 0.00 so the SELECT still runs.
        /// </summary>
        private string AplicarSubstituicoesRegrasPersonalizadas(string tabela, string regraCalculo)
        {
            // Converting commas to dots lets rules typed with a comma decimal, such as
            // "VL_TOTAL*0,5", run as SQL ("VL_TOTAL*0.5").
            regraCalculo = regraCalculo.Replace("\n", "").Replace(",", ".").Replace("@", "");

            switch (tabela)
            {
                case "TBL_NOTAS_FATURAMENTO_ITENS":
                    // VL_FRETENFAP is replaced before VL_FRETENF because the shorter name is a
                    // prefix of the longer one. Reversing them would turn VL_FRETENFAP into
                    // VL_FRETEAP's wrong neighbour VL_FRETEAP with an extra suffix left over.
                    // "VL_DESCONTO+" is renamed only when directly followed by '+'.
                    regraCalculo = regraCalculo.Replace("VL_FRETENFAP", "VL_FRETEAP")
                                               .Replace("VL_OUTROS", "VL_OUTRAS")
                                               .Replace("VL_FRETENF", "VL_FRETE")
                                               .Replace("VL_DESCONTO+", "VL_DESCONTO_RATEADO+");
                    break;
                case "TBL_ORCAMENTOS_ITENS":
                    regraCalculo = regraCalculo.Replace("VL_DESCONTO_ITEM", "VL_DESCONTO");
                    break;
            }

            // Matches words that start with a letter or underscore, ignoring case, and skips plain
            // numbers. Every such word in the rule is then checked against the table's columns.
            var matchParams = System.Text.RegularExpressions.Regex.Matches(regraCalculo, @"\b(?!\d+(\.\d+)?\b)[A-Z_][A-Z0-9_]*\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            foreach (System.Text.RegularExpressions.Match param in matchParams)
            {
                var params_ = param.Value;
                // One INFORMATION_SCHEMA lookup per matched word decides whether the name is a
                // real column of this table. A repeated name is looked up again each time it
                // appears.
                var campoExiste = _repositorio.BuscarPorQuery<bool>($@"SELECT IIF(EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{tabela}' AND COLUMN_NAME = '{params_}'), 1, 0);");
                if (!campoExiste)
                {
                    // Whole-word replacement, with the name escaped for the regex, so a missing
                    // VL_X does not alter a longer column name such as VL_X_ITEM.
                    regraCalculo = Regex.Replace(regraCalculo, $@"\b{Regex.Escape(params_)}\b", "0.00");
                }
            }

            return regraCalculo;
        }
    }
}
