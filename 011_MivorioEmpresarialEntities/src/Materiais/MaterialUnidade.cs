/*
 * Maps one unit row of TBL_MATERIAIS_UNIDADE as a LINQ to SQL entity keyed by CD_UNIDADE that
 * implements IEntidadeBase. A unit carries PIS, COFINS and IPI rates, a conversion factor,
 * capacity and dosage, the agrotoxico and siproquim unit codes, and audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name="TBL_MATERIAIS_UNIDADE")]
    public class MaterialUnidade : IEntidadeBase 
    {
        [Column(Name="CD_UNIDADE", IsPrimaryKey=true)]
        public int CodigoUnidade { get; set; }

        /// <summary>
        /// The three rates are non-nullable decimals, so a row must hold a value for each to load,
        /// and an unset property writes 0 on insert.
        /// </summary>
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }

        /// <summary>
        /// These three codes are the only nullable ints in this type, so a unit may have none of
        /// them. The other int columns must be non-null for a row to load.
        /// </summary>
        [Column(Name = "CD_UNIDADE_AGROTOXICO")]
        public int? CodigoUnidadeAgrotoxico { get; set; }

        [Column(Name = "CD_UNIDADE_MEDIDA_AGROTOXICO")]
        public int? CodigoUnidadeMedidaAgrotoxico { get; set; }

        [Column(Name = "CD_UNIDADE_MEDIDA_SIPROQUIM")]
        public int? CodigoUnidadeMedidaSiproquim { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DS_ABREVIATURA")]
        public string Abreviatura { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Descricao { get; set; }

        [Column(Name = "DS_UNIDADE_AGROTOXICO")]
        public string UnidadeAgrotoxico { get; set; }

        [Column(Name = "DS_UNIDADE_CTE")]
        public string UnidadeCte { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "NR_CAPACIDADE")]
        public decimal Capacidade { get; set; }

        [Column(Name = "NR_DOSAGEM")]
        public decimal Dosagem { get; set; }

        /// <summary>
        /// The conversion factor is a decimal, so a value such as 0.001 stays exact rather than
        /// being rounded in binary.
        /// </summary>
        [Column(Name = "NR_FATOR_CONVERSAO")]
        public decimal FatorConversao { get; set; }

        /// <summary>
        /// Both flags are non-nullable bool, so each row must hold a value in both columns for it
        /// to load.
        /// </summary>
        [Column(Name = "X_INTEIRA")]
        public bool Inteira { get; set; }

        [Column(Name = "X_REALIZAR_CALCULO_PELA_AREA_TOTAL")]
        public bool RealizarCalculoPelaAreaTotal { get; set; }
    }
}
