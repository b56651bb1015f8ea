using Mivorio.Empresarial.Utilitarios;
using System;

namespace Mivorio.Empresarial.Entities.Empresa.Enum
{
    /// <summary>
    /// O valor é igual ao banco de dados, nunca modificar e nunca implementar o [Description]
    /// </summary>
    public enum RamoAtividade
    {
        Comercio = 1,
        IndustriaCerealista = 2,
        IndustriaQuimica = 3,
        IndustriaOutros = 4,
        TRR = 5,
        IndustriaTextil = 6,
        RevendaCombustivel = 7,
        AutoCenter = 8,
        AutocenterRecapadora = 9,
        TRRImportacacao = 10,
        Cooperativa = 11,
        Praticagem = 12,
        LojaFranca = 13,
        OrgaoPublico = 14,
        Farmaceutico = 15,
        Pessoal = 16,
        Transportadora = 17,
        Agropecuaria = 18,
        MicroempresaMunicipal = 19,
        AutoPecasAcessorios = 20,
        SupermercadoConveniencia = 21,
        CorretorCambio = 22,
    }
}
