/*
 * Maps one row of TBL_CONFIGURACOES_PERIODO_CONTABIL: a date range for a company and branch, a
 * closed flag, and who created and last updated the row and when. CD_ID is the key, and nothing
 * here checks that DataInicio precedes DataFinal or that ranges for the same branch do not
 * overlap.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Sped;

namespace Mivorio.Empresarial.Entities.ConfiguracoesEmpresa
{
    [Table(Name = "TBL_CONFIGURACOES_PERIODO_CONTABIL")]
    public class ConfiguracaoPeriodoContabil : IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)] public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "X_PERIODO_FECHADO")] public bool PeriodoFechado { get; set; }
        [Column(Name = "DT_INICIO")] public DateTime DataInicio { get; set; }
        [Column(Name = "DT_FIM")] public DateTime DataFinal { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }
    }
}
