/*
 * Maps per-company, per-branch SPED options from TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED as
 * booleans: one flag for each register and document model pair, plus a K200/K280-only switch.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Sped
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED")]
    public class ConfiguracaoEmpresaSped
    {
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        /// <summary>
        /// Registers C170 and C177 each have separate flags for models 55 and 65, so all four
        /// combinations are set independently.
        /// </summary>
        [Column(Name = "X_C170_MODELO_55")] public bool GerarRegistroC170Modelo55 { get; set; }
        [Column(Name = "X_C177_MODELO_55")] public bool GerarRegistroC177Modelo55 { get; set; }
        [Column(Name = "X_C170_MODELO_65")] public bool GerarRegistroC170Modelo65 { get; set; }
        [Column(Name = "X_C177_MODELO_65")] public bool GerarRegistroC177Modelo65 { get; set; }
        [Column(Name = "X_BLOCO_SOMENTE_K200_K280")] public bool GerarSomenteRegistroK200K280 { get; set; }
    }
}
