/*
 * Maps TBL_CONFIGURACOES_PERSONALIZACAO to two string properties whose values are kept exactly as
 * stored, and nothing here decodes them into a company type or access count.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Configuracoes
{
    [Table(Name = "TBL_CONFIGURACOES_PERSONALIZACAO")]
    public class ConfiguracaoPersonalizacao
    {
        [Column(Name = "CD_TIPO_EMPRESA")]
        public string CodigoTipoEmpresaCriptografado { get; set; }

        [Column(Name = "NR_ACESSOS_LIBERADOS")]
        public string NumeroAcessosLiberadosCriptografado { get; set; }
    }
}
