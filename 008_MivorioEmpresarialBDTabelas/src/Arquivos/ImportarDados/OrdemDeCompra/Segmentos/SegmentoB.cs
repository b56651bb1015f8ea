/*
 * Reads the product line of a purchase-order import file and turns it into a material record.
 * GerarSegmentoB parses the semicolon-separated line into codes, text, prices and weights, and
 * ConverterParaMaterial then returns the stored material for that code or builds a new one, first
 * finding or inserting its unit of measure. The ref flag tells the caller whether a new material
 * was built.
 */
using Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos;
using System;
using System.Globalization;
using System.Linq;


namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Segmentos
{
    public class SegmentoB
    {
        /// <summary>
        /// Exactly this many parts are required; part 0 is not read.
        /// </summary>
        private const int _colunasEsperadas = 11;

        public string CodigoNcm { get; private set; } = string.Empty;
        public int? CodigoMaterial { get; private set; }
        public string CodigoBarras { get; private set; }
        public string DescricaoProduto { get; private set; } = string.Empty;
        public int? CodigoSubGrupo { get; private set; }
        public int? CodigoTipoItem { get; private set; }
        public decimal PesoBruto { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public string SiglaUnidade { get; private set; } = string.Empty;
        public decimal ValorVenda { get; private set; }

        public static SegmentoB GerarSegmentoB(string linha)
        {
            if (string.IsNullOrWhiteSpace(linha))
                throw new ArgumentException("Linha não pode ser vazia.");
            var partes = linha.Split(';');
            if (partes.Length != _colunasEsperadas)
                throw new InvalidOperationException($"Segmento B inválido: esperadas {_colunasEsperadas} colunas, mas foram encontradas {partes.Length}. Linha: \"{linha}\"");

            // Decimals have every comma turned into a dot and are read with the invariant culture,
            // so "12,5" reads as 12.5, while "1.234,50" becomes "1.234.50", fails to parse and
            // yields 0 rather than an error. Non-numeric material, subgroup and type codes become
            // null, which later selects the defaults from the import settings.
            return new SegmentoB
            {
                CodigoMaterial = int.TryParse(partes[1], out var code) ? code : null,
                CodigoSubGrupo = int.TryParse(partes[2], out var cs) ? cs : null,
                DescricaoProduto = partes[3].Trim(),
                SiglaUnidade = partes[4].Trim(),
                ValorVenda = decimal.TryParse(partes[5].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var vv) ? vv : 0m,
                CodigoTipoItem = int.TryParse(partes[6], out var ti) ? ti : null,
                CodigoNcm = partes[7].Trim(),
                CodigoBarras = string.IsNullOrWhiteSpace(partes[8]) ? null : partes[8].Trim(),
                PesoBruto = decimal.TryParse(partes[9].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var pb) ? pb : 0m,
                PesoLiquido = decimal.TryParse(partes[10].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out var pl) ? pl : 0m,
            };
        }

        public Material ConverterParaMaterial(
                        ImportarArquivoOrdemCompraDto dto,
                        BancoContexto contexto,
                        ref bool novoCadastro)
        {
            // When the material exists it is returned as stored and novoCadastro is not touched,
            // so the caller must start the flag as false.
            var material = contexto.BuscarTodosRegistros<Material>(x => x.Codigo == CodigoMaterial).FirstOrDefault();
            if (material != null)
                return material;

            if (string.IsNullOrWhiteSpace(SiglaUnidade))
                throw new InvalidOperationException("Sigla da unidade não informada.");

            // The sigla is trimmed and upper-cased before the length check, so " kg " becomes
            // "KG"; the normalized value also replaces SiglaUnidade for the lookup and for a new
            // unit.
            var siglaNormalizada = SiglaUnidade.Trim().ToUpperInvariant();
            if (siglaNormalizada.Length > 6)
                throw new InvalidOperationException($"A sigla da unidade '{siglaNormalizada}' possui {siglaNormalizada.Length} caracteres, mas o máximo permitido é 6.");

            SiglaUnidade = siglaNormalizada;

            // Matching compares the stored abbreviation, upper-cased, with the normalized sigla,
            // and only the code and abbreviation are copied into the result.
            var unidadeMedida = contexto.BuscarTodosRegistros<MaterialUnidade>(u => u.Abreviatura.ToUpper() == SiglaUnidade)
                                        .Select(u => new MaterialUnidade
                                        {
                                            Codigo = u.Codigo,
                                            Abreviatura = u.Abreviatura,
                                        }).FirstOrDefault();
            //cadastar a unidade
            if (unidadeMedida == null)
            {
                // The new unit code is the highest existing unit code plus one, so with units 1 to
                // 7 it becomes 8; the unit is handed to contexto.Inserir before the weight check
                // below runs.
                var codigoUnidade = (contexto.BuscarTodosRegistros<MaterialUnidade>()?.Max(u => u.Codigo) ?? 0) + 1;

                var dataAgora = DateTime.Now; //não tirar esta linha !!

                unidadeMedida = new MaterialUnidade
                {
                    Codigo = codigoUnidade,
                    Abreviatura = SiglaUnidade,
                    Descricao = SiglaUnidade,
                    DataAtualizacao = dataAgora,
                    DataCadastro = dataAgora,
                    CodigoUsuarioAtualizo = dto.CodigoUsuario,
                    CodigoUsuarioCadastrou = dto.CodigoUsuario,
                };

                contexto.Inserir(unidadeMedida);
            }

            // Codes read from the line win over the import settings; the type code is padded to
            // two digits, so 5 becomes "05" while 123 stays "123".
            var codigoSubGrupo = CodigoSubGrupo ?? dto.CodigoSubGrupo;
            var tipoItem = (CodigoTipoItem ?? dto.CodigoTipoItem).ToString("D2");

            var agora = DateTime.Now; //não tirar esta linha !!

            // Equal weights are accepted; only a gross weight below the net weight is rejected.
            if (PesoBruto < PesoLiquido)
                throw new InvalidOperationException("Peso bruto não pode ser menor que o peso líquido.");

            // The next material code is the highest existing code plus one, or 1 when the query
            // returns null; the material itself is returned here, not inserted.
            int codigoP = contexto.BuscarTodosRegistros<Material>()?.Max(u => u.Codigo) + 1 ?? 1;

            novoCadastro = true;

            return new Material
            {
                Ativo = true,
                DataCadastro = agora,
                DataAtualizacao = agora,
                CodigoUsuario = dto.CodigoUsuario,
                CodigoUsuarioAtualizou = dto.CodigoUsuario,
                Codigo = codigoP,
                CodigoNcm = CodigoNcm,
                CodigoSubGrupo = codigoSubGrupo,
                CodigoGenero = dto.CodigoGenero.ToString("D2"),
                CodigoTipoItem = tipoItem,
                Descricao = DescricaoProduto,
                DescricaoNf = DescricaoProduto,
                PesoBruto = PesoBruto,
                PesoLiquido = PesoLiquido,
                ValorVenda = ValorVenda,
                Servico = false,
                CodigoUnidade = unidadeMedida.Codigo,
                SituacaoTriburarioEcf = "I",
                CodigoDeBarra = CodigoBarras,
            };
        }
    }
}
