/*
 * Maps rows of TBL_MATERIAIS_VEICULOS_NOVOS_VEICULO for LINQ to SQL. Each row pairs a vehicle type
 * code and a species code with their descriptions and holds a validity period from start to end
 * date.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_MATERIAIS_VEICULOS_NOVOS_VEICULO")]
    public class MaterialVeiculosNovosVeiculo
    {
        /// <summary>
        /// This is the only key column, so LINQ to SQL identifies and tracks each loaded object by
        /// CD_VEICULO alone.
        /// </summary>
        [Column(Name = "CD_VEICULO", IsPrimaryKey = true)]
        public int cdVeiculo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_TIPO_VEICULO")]
        public int cdTipoVeiculo { get; set; }

        [Column(Name = "DS_TIPO_VEICULO")]
        public string dsTipoVeiculo { get; set; }

        [Column(Name = "CD_ESPECIE_VEICULO")]
        public int cdEspecieVeiculo { get; set; }

        [Column(Name = "DS_ESPECIE_VEICULO")]
        public string dsEspecieVeiculo { get; set; }

        [Column(Name = "DT_INICIO_VIGENCIA")]
        public DateTime dtInicioVigencia { get; set; }

        [Column(Name = "DT_FIM_VIGENCIA")]
        public DateTime dtFimVigencia { get; set; }
    }
}
