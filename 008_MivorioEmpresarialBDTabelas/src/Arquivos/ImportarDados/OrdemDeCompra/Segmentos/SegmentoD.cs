/*
 * Turns one semicolon-separated import line of 37 fields into quantities, prices, tax bases,
 * rates, codes and a delivery date, then builds an OrdemCompraItem from them for a given order
 * header and material. GerarSegmentoD must run first, because it is the only place that sets the
 * properties. ConverterParaOrdemCompraItem then reads those properties and uses contexto to find
 * the nature record, the next item number and the unit abbreviation. Parsing is lenient: a bad
 * field becomes 0, null or an empty string. The lookups are strict and throw when a needed record
 * is missing.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos
{
    using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos;
    using Mivorio.Empresarial.BD.Tabelas.Compras;
    using System;
    using System.Globalization;
    using System.Linq;

    public class SegmentoD
    {
        /// <summary>
        /// Number of fields expected after splitting on ';'. A line with 36 separators gives 37
        /// fields. A trailing ';' adds an empty 38th field, and the line is rejected.
        /// </summary>
        private const int _colunasEsperadas = 37;

        /// <summary>
        /// Every property has a private setter and is assigned only inside GerarSegmentoD. An
        /// instance created any other way keeps zeros, nulls and empty strings.
        /// </summary>
        public decimal AliquotaFunrural { get; private set; }

        public decimal AliquotaIcms { get; private set; }

        public decimal AliquotaIcmsSubst { get; private set; }

        public decimal AliquotaIpi { get; private set; }

        /// <summary>
        /// Null when field 6 is not an integer. The int fields and the date are parsed with the
        /// current culture, unlike the decimals.
        /// </summary>
        public int? CodigoCentroCusto { get; private set; }

        /// <summary>
        /// Null when field 32 is blank or not an integer. The conversion then falls back to the
        /// nature code carried by the import DTO.
        /// </summary>
        public int? CodigoCme { get; private set; }

        public int? CodigoContaGerencial { get; private set; }

        /// <summary>
        /// Empty string for a blank field 33, otherwise the trimmed text.
        /// </summary>
        public string CodigoSittributaria { get; private set; } = string.Empty;

        /// <summary>
        /// Null when field 34 does not parse as a date in the current culture, so an unreadable
        /// date is dropped silently.
        /// </summary>
        public DateTime? DataEntrega { get; private set; }

        /// <summary>
        /// Empty string for a blank field 8, otherwise the trimmed text.
        /// </summary>
        public string DescricaoObs { get; private set; } = string.Empty;

        public decimal NumeroMargemSituacaoTributaria { get; private set; }

        public decimal NumeroQuantidade { get; private set; }

        public decimal PercentualCofins { get; private set; }

        public decimal PercentualDesconto { get; private set; }

        public decimal PercentualPis { get; private set; }

        public decimal PercentualReducao { get; private set; }

        public decimal ValorBaseCofins { get; private set; }

        public decimal ValorBaseIcms { get; private set; }

        public decimal ValorBaseIcmsSubst { get; private set; }

        public decimal ValorBaseIpi { get; private set; }

        public decimal ValorBasePis { get; private set; }

        public decimal ValorCofins { get; private set; }

        public decimal ValorCusto { get; private set; }

        public decimal ValorDesconto { get; private set; }

        public decimal ValorDescontoItem { get; private set; }

        public decimal ValorFrete { get; private set; }

        public decimal ValorFunrural { get; private set; }

        public decimal ValorIcms { get; private set; }

        public decimal ValorIcmsSubst { get; private set; }

        public decimal ValorIpi { get; private set; }

        public decimal ValorOutras { get; private set; }

        public decimal ValorPis { get; private set; }

        public decimal ValorTotal { get; private set; }

        public decimal ValorTotalMoeda { get; private set; }

        public decimal ValorUnitario { get; private set; }

        public decimal ValorUnitarioMoeda { get; private set; }

        /// <summary>
        /// Only two cases throw. A null, empty or whitespace-only line raises ArgumentException. A
        /// wrong field count raises InvalidOperationException, and its message includes the whole
        /// line. A single malformed field never throws: a decimal falls back to 0, and an integer
        /// code or the date falls back to null.
        /// </summary>
        public static SegmentoD GerarSegmentoD(string linha)
        {
            if (string.IsNullOrWhiteSpace(linha))
            {
                throw new ArgumentException("Linha não pode ser vazia ou conter apenas espaços em branco.");
            }

            // Empty entries are kept, so ";;" still counts as a field, and each value is read by
            // fixed position. Properties come from indices 1 to 36, in the order of the
            // initializer below, and index 0 is not read here.
            var campos = linha.Split(';');

            if (campos.Length != _colunasEsperadas)
            {
                throw new InvalidOperationException(
                    $"Segmento D inválido: esperadas {_colunasEsperadas} colunas, mas foram encontradas {campos.Length}. Linha: \"{linha}\"");
            }

            // Decimals use invariant culture with a comma read as the decimal point, so "1.5" and
            // "1,5" both read as 1.5. NumberStyles.Any also allows signs, parentheses and currency
            // symbols.
            var segmentoD = new SegmentoD
            {
                NumeroQuantidade = decimal.TryParse(campos[1].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var qtd) ? qtd : 0,
                ValorUnitario = decimal.TryParse(campos[2].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var unit) ? unit : 0,
                ValorTotal = decimal.TryParse(campos[3].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var total) ? total : 0,
                AliquotaIcms = decimal.TryParse(campos[4].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var aliqIcms) ? aliqIcms : 0,
                AliquotaIpi = decimal.TryParse(campos[5].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var aliqIpi) ? aliqIpi : 0,
                CodigoCentroCusto = int.TryParse(campos[6], out var co) ? co : null,
                PercentualReducao = decimal.TryParse(campos[7].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var reducao) ? reducao : 0,
                DescricaoObs = string.IsNullOrWhiteSpace(campos[8]) ? string.Empty : campos[8].Trim(),
                ValorUnitarioMoeda = decimal.TryParse(campos[9].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var unitMoeda) ? unitMoeda : 0,
                ValorTotalMoeda = decimal.TryParse(campos[10].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var totalMoeda) ? totalMoeda : 0,
                ValorBaseIcms = decimal.TryParse(campos[11].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var baseIcms) ? baseIcms : 0,
                ValorBaseIpi = decimal.TryParse(campos[12].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var baseIpi) ? baseIpi : 0,
                ValorIcms = decimal.TryParse(campos[13].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var icms) ? icms : 0,
                ValorIcmsSubst = decimal.TryParse(campos[14].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var icmsSubst) ? icmsSubst : 0,
                ValorIpi = decimal.TryParse(campos[15].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var ipi) ? ipi : 0,
                ValorFrete = decimal.TryParse(campos[16].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var frete) ? frete : 0,
                ValorOutras = decimal.TryParse(campos[17].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var outras) ? outras : 0,
                ValorCusto = decimal.TryParse(campos[18].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var custo) ? custo : 0,
                ValorPis = decimal.TryParse(campos[19].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var pis) ? pis : 0,
                ValorCofins = decimal.TryParse(campos[20].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var cofins) ? cofins : 0,
                PercentualPis = decimal.TryParse(campos[21].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var pPis) ? pPis : 0,
                PercentualCofins = decimal.TryParse(campos[22].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var pCofins) ? pCofins : 0,
                NumeroMargemSituacaoTributaria = decimal.TryParse(campos[23].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var margem) ? margem : 0,
                AliquotaIcmsSubst = decimal.TryParse(campos[24].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var aliqSubst) ? aliqSubst : 0,
                ValorBaseIcmsSubst = decimal.TryParse(campos[25].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var baseSubst) ? baseSubst : 0,
                ValorBasePis = decimal.TryParse(campos[26].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var basePis) ? basePis : 0,
                ValorBaseCofins = decimal.TryParse(campos[27].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var baseCofins) ? baseCofins : 0,
                CodigoContaGerencial = int.TryParse(campos[28], out var contaGer) ? contaGer : null,
                ValorDesconto = decimal.TryParse(campos[29].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var desconto) ? desconto : 0,
                PercentualDesconto = decimal.TryParse(campos[30].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var percDesc) ? percDesc : 0,
                ValorDescontoItem = decimal.TryParse(campos[31].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var descItem) ? descItem : 0,
                CodigoCme = int.TryParse(campos[32], out var cme) ? cme : null,
                CodigoSittributaria = string.IsNullOrWhiteSpace(campos[33]) ? string.Empty : campos[33].Trim(),
                DataEntrega = DateTime.TryParse(campos[34], out var entrega) ? entrega : null,
                AliquotaFunrural = decimal.TryParse(campos[35].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var aliqFun) ? aliqFun : 0,
                ValorFunrural = decimal.TryParse(campos[36].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var funrural) ? funrural : 0
            };

            return segmentoD;
        }

        /// <summary>
        /// Expects an instance produced by GerarSegmentoD. It reads contexto three times and
        /// returns a new item without adding it to contexto. It throws when no nature matches the
        /// chosen code, or when no unit row matches the material's CodigoUnidade.
        /// </summary>
        public OrdemCompraItem ConverterParaOrdemCompraItem(
            ImportarArquivoOrdemCompraDto dto,
            BancoContexto contexto,
            OrdemCompra cabecalho,
            Material produto)
        {
            // One timestamp is taken so that DataCadastro and DataAtualizacao are identical. It is
            // local time, not UTC.
            var dataAgora = DateTime.Now;

            // The line's own code takes priority. If field 32 was "12", nature 12 is looked up. If
            // it was blank, dto.CodigoNaturezaMaterial is used instead. The projection keeps only
            // Codigo and Descricao.
            var natureza = contexto
                             .BuscarTodosRegistros<NaturezaMaterial>(x => x.Codigo == (CodigoCme ?? dto.CodigoNaturezaMaterial))
                             .Select(u => new NaturezaMaterial
                             {
                                 Codigo = u.Codigo,
                                 Descricao = u.Descricao
                             })
                             .FirstOrDefault();

            // Raised when neither the line's code nor the DTO fallback matches a stored nature, so
            // no item is built for an unknown nature.
            if (natureza is null)
            {
                throw new InvalidOperationException(
                    $"Segmento D inválido: código da natureza não existente. Código {CodigoCme}");
            }

            // The next item number is one past the highest CodigoItem already in this order. For
            // existing items 1, 2 and 5, the result is 6. DefaultIfEmpty(0) makes the first item
            // of an empty order get 1 instead of Max failing on an empty sequence.
            int ultimoItem = contexto.BuscarTodosRegistros<OrdemCompraItem>(x => x.CodigoOrdemCompra == cabecalho.CodigoOrdemCompra)
                               .Select(x => x.CodigoItem)
                               .ToList()
                               .DefaultIfEmpty(0)
                               .Max() + 1;

            // First() throws InvalidOperationException when no unit row exists for the material's
            // CodigoUnidade, so a material without a registered unit stops the conversion.
            var unidadeMaterial = contexto.BuscarTodosRegistros<MaterialUnidade>(x => x.Codigo == produto.CodigoUnidade)
                                          .Select(x => x.Abreviatura)
                                          .First();

            // The material code and description come from produto. CodigoCme and DescricaoCme come
            // from the nature that was found, so a code taken from the DTO fallback is what gets
            // stored. The rest are the parsed values, copied unchanged. The DTO's user fills both
            // the creator and the updater fields.
            var itemOc = new OrdemCompraItem
            {
                CodigoOrdemCompra = cabecalho.CodigoOrdemCompra,
                CodigoItem = ultimoItem,
                CodigoMaterial = produto.Codigo,
                DescricaoMaterial = produto.Descricao,
                Quantidade = NumeroQuantidade,
                ValorUnitario = ValorUnitario,
                ValorTotal = ValorTotal,
                AliquotaIcms = AliquotaIcms,
                AliquotaIpi = AliquotaIpi,
                CodigoCentroCusto = CodigoCentroCusto,
                PorcentagemReducao = PercentualReducao,
                DescricaoObs = DescricaoObs,
                ValorUnitarioMoeda = ValorUnitarioMoeda,
                ValorTotalMoeda = ValorTotalMoeda,
                ValorBaseIcms = ValorBaseIcms,
                ValorBaseIpi = ValorBaseIpi,
                ValorIcms = ValorIcms,
                ValorIcmsSubst = ValorIcmsSubst,
                ValorIpi = ValorIpi,
                ValorFrete = ValorFrete,
                ValorOutras = ValorOutras,
                ValorCusto = ValorCusto,
                ValorPis = ValorPis,
                ValorCofins = ValorCofins,
                PorcentagemPis = PercentualPis,
                PorcentagemCofins = PercentualCofins,
                NumeroMargemSituacaoTributaria = NumeroMargemSituacaoTributaria,
                DescricaoUnidade = unidadeMaterial,
                AliquotaIcmsSubst = AliquotaIcmsSubst,
                ValorBaseIcmsSubst = ValorBaseIcmsSubst,
                ValorBasePis = ValorBasePis,
                ValorBaseCofins = ValorBaseCofins,
                CodigoContaGerencial = CodigoContaGerencial,
                ValorDesconto = ValorDesconto,
                PorcentagemDesconto = PercentualDesconto,
                ValorDescontoItem = ValorDescontoItem,
                CodigoCme = natureza.Codigo,
                DescricaoCme = natureza.Descricao,
                CodigoSittributaria = CodigoSittributaria,
                DataEntrega = DataEntrega,
                AliquotaFunrural = AliquotaFunrural,
                ValorFunrural = ValorFunrural,
                DataCadastro = dataAgora,
                DataAtualizacao = dataAgora,
                CodigoUsuario = dto.CodigoUsuario,
                CodigoUsuarioAtualizou = dto.CodigoUsuario,
            };

            return itemOc;
        }
    }
}
