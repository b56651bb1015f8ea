/*
 * A flat record of text fields for an export layout, covering the item, its sale invoice, the
 * buyer and the file date. MaxLength attributes give each field its maximum character count. The
 * fields with a cod_ prefix have no length limit and start out empty rather than null.
 */
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Entities.Exportacoes.Sicofa
{
    public class LayoutSicofa
    {
        /// <summary>
        /// MaxLength only limits length when a validator or other reader checks the attribute.
        /// Assigning a longer string to the property is not stopped by the attribute itself.
        /// </summary>
        [MaxLength(2)]
        public string Tipo_negocio_fab { get; set; }
        [MaxLength(2)]
        public string Cod_fab { get; set; }
        [MaxLength(15)]
        public string Marca_arma { get; set; }
        [MaxLength(20)]
        public string Especie_arma { get; set; }
        [MaxLength(20)]
        public string Modelo_arma { get; set; }
        [MaxLength(50)]
        public string Calibre_arma { get; set; }
        [MaxLength(20)]
        public string Nr_serie_arma { get; set; }
        [MaxLength(2)]
        public string Situação_arma_ind { get; set; }
        /// <summary>
        /// Fourteen characters fit the fourteen digits of a CNPJ written without punctuation.
        /// </summary>
        [MaxLength(14)]
        public string CNPJ_clie { get; set; }
        [MaxLength(20)]
        public string Nota_fiscal_venda { get; set; }
        /// <summary>
        /// The invoice date is stored as text capped at 10 characters, which fits a dd/MM/yyyy
        /// date. The value must be formatted before it is assigned.
        /// </summary>
        [MaxLength(10)]
        public string Data_nota_fiscal {  get; set; }
        [MaxLength(50)]
        public string Razao_social_comprador {  get; set; }
        [MaxLength(40)]
        public string Endereco_comprador {  get; set; }
        [MaxLength(30)]
        public string Bairro_comprador {  get; set; }
        [MaxLength(40)]
        public string Municipio_comprador {  get; set; }
        [MaxLength(2)]
        public string UF_comprador {  get; set; }
        /// <summary>
        /// Eight characters fit a CEP written as digits only, with no hyphen.
        /// </summary>
        [MaxLength(8)]
        public string CEP_Comprador {  get; set; }
        [MaxLength(13)]
        public string Telefone_Comprador {  get; set; }
        [MaxLength(30)]
        public string Pais_comprador {  get; set; }
        [MaxLength(20)]
        public string CR_Comprador { get; set; }
        [MaxLength(10)]
        public string Geracao_arquivo_data { get; set; }
        [MaxLength(14)]
        public string Idt_Cliente { get; set; }
        [MaxLength(6)]
        public string Org_exp { get; set; }
        [MaxLength(50)]
        public string Nome_cliente { get; set; }
        /// <summary>
        /// Unlike the capped fields above, these codes have no MaxLength and start as string.Empty,
        /// so a new instance never holds null in them.
        /// </summary>
        public string cod_marca { get; set; } = string.Empty;
        public string cod_especie { get; set; } = string.Empty;
        public string cod_calibre { get; set; } = string.Empty;
        public string cod_comprador { get; set; } = string.Empty;
        public string cod_arma { get; set; } = string.Empty;
        public string cod_modelo { get; set; } = string.Empty;
        public string cod_prop { get; set; } = string.Empty;
    }
}
