/*
 * Holds four public string fields: company name, CNPJ, portrait DANFE layout name and a module
 * name.
 */
using Mivorio.Empresarial.Entities.DadosConexao;

namespace Mivorio.Empresarial.Entities.ConfEmpresa
{
    public class ConfiguracaoEmpresa
    {
        public string nomeEmpresa;
        public string layoutDanfeRetrato;
        public string cnpjEmpresa;
        public string moduloSoftwareNota;

    }
}
