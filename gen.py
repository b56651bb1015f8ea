import os
parts = {
 "002_Mivorio": ("Mivorio.GeradorArquivoTexto", [], ["Microsoft.CSharp"], []),
 "004_MivorioMapper": ("Mivorio.Mapper", [], ["Microsoft.CSharp","System.Data.Linq"], []),
 "009_MivorioEmpresarialBibliotecas": ("Mivorio.Empresarial.Bibliotecas", [], ["System.IO.Compression"], []),
 "016_MivorioEmpresarialUtilitarios": ("Mivorio.Empresarial.Utilitarios", [], ["System.Windows.Forms","System.Drawing","System.ComponentModel.DataAnnotations","System.IO.Compression","System.Security","System.Xml.Linq","Microsoft.CSharp"], [("ClosedXML","0.95.4"),("ZXing.Net","0.16.11"),("ExcelDataReader","3.6.0"),("PDFsharp","6.2.4"),("Newtonsoft.Json","13.0.3"),("linq2db","6.6.0")]),
 "006_MivorioEcommerce": ("Mivorio.Ecommerce", ["004_MivorioMapper/Mivorio.Mapper"], ["System.Runtime.Serialization","Microsoft.CSharp"], [("Newtonsoft.Json","13.0.3"),("RestSharp","106.15.0")]),
 "003_Mivorio": ("Mivorio.Empresarial.DBO", ["004_MivorioMapper/Mivorio.Mapper","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas"], ["System.Data.Linq","System.Configuration","Microsoft.CSharp"], [("Dapper","2.0.123"),("Npgsql","4.1.3.1"),("FirebirdSql.Data.FirebirdClient","10.3.4")]),
 "011_MivorioEmpresarialEntities": ("Mivorio.Empresarial.Entities", ["002_Mivorio/Mivorio.GeradorArquivoTexto","004_MivorioMapper/Mivorio.Mapper","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Data.Linq","System.ComponentModel.DataAnnotations","System.Xml.Linq","System.Security","System.Runtime.Serialization","Microsoft.CSharp"], [("Newtonsoft.Json","13.0.3")]),
 "015_MivorioEmpresarialUpdateDB": ("Mivorio.Empresarial.UpdateDB", ["003_Mivorio/Mivorio.Empresarial.DBO"], [], []),
 "008_MivorioEmpresarialBDTabelas": ("Mivorio.Empresarial.BD.Tabelas", ["003_Mivorio/Mivorio.Empresarial.DBO","004_MivorioMapper/Mivorio.Mapper","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.ComponentModel.DataAnnotations","System.Windows.Forms","System.Data.Linq","Microsoft.CSharp"], [("linq2db","6.6.0"),("Newtonsoft.Json","13.0.3")]),
 "007_MivorioEmpresarial": ("Mivorio.Empresarial", ["003_Mivorio/Mivorio.Empresarial.DBO","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Data.Linq","System.ComponentModel.DataAnnotations","System.Web.Extensions","System.Net.Http","System.Configuration","System.Xml.Linq","System.Security","System.Runtime.Serialization","Microsoft.CSharp"], [("Dapper","2.0.123"),("Newtonsoft.Json","13.0.3"),("RestSharp","106.15.0")]),
 "014_MivorioEmpresarialRepositorio": ("Mivorio.Empresarial.Repositorio", ["003_Mivorio/Mivorio.Empresarial.DBO","004_MivorioMapper/Mivorio.Mapper","007_MivorioEmpresarial/Mivorio.Empresarial","008_MivorioEmpresarialBDTabelas/Mivorio.Empresarial.BD.Tabelas","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Data.Linq","System.Transactions","System.Drawing","System.ComponentModel.DataAnnotations","Microsoft.CSharp"], [("linq2db","6.6.0"),("Dapper","2.0.123"),("EntityFramework","6.4.4")]),
 "013_MivorioEmpresarialNegocios": ("Mivorio.Empresarial.Negocios", ["002_Mivorio/Mivorio.GeradorArquivoTexto","003_Mivorio/Mivorio.Empresarial.DBO","004_MivorioMapper/Mivorio.Mapper","007_MivorioEmpresarial/Mivorio.Empresarial","008_MivorioEmpresarialBDTabelas/Mivorio.Empresarial.BD.Tabelas","009_MivorioEmpresarialBibliotecas/Mivorio.Empresarial.Bibliotecas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","014_MivorioEmpresarialRepositorio/Mivorio.Empresarial.Repositorio","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Windows.Forms","System.Drawing","System.Web.Services","System.Security","System.Xml.Linq","System.Data.Linq","System.ComponentModel.DataAnnotations","System.Net.Http","System.Transactions","Microsoft.CSharp"], [("AutoMapper","8.0.0"),("FluentValidation","9.5.4"),("linq2db","6.6.0"),("RestSharp","106.15.0"),("Newtonsoft.Json","13.0.3"),("LinqKit.Core","1.3.2"),("iTextSharp.LGPLv2.Core","3.8.1")]),
 "001_MivorioEmpresarialIntegracaoTrib": ("Mivorio.Empresarial.IntegracaoTributario", ["003_Mivorio/Mivorio.Empresarial.DBO","004_MivorioMapper/Mivorio.Mapper","007_MivorioEmpresarial/Mivorio.Empresarial","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","013_MivorioEmpresarialNegocios/Mivorio.Empresarial.Negocios","014_MivorioEmpresarialRepositorio/Mivorio.Empresarial.Repositorio"], ["System.Data.Linq","System.ComponentModel.DataAnnotations","Microsoft.CSharp"], []),
 "012_MivorioEmpresarialIntegracaoEcom": ("Mivorio.Empresarial.IntegracaoEcommerce", ["003_Mivorio/Mivorio.Empresarial.DBO","006_MivorioEcommerce/Mivorio.Ecommerce","007_MivorioEmpresarial/Mivorio.Empresarial","008_MivorioEmpresarialBDTabelas/Mivorio.Empresarial.BD.Tabelas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","013_MivorioEmpresarialNegocios/Mivorio.Empresarial.Negocios","014_MivorioEmpresarialRepositorio/Mivorio.Empresarial.Repositorio","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Data.Linq","Microsoft.CSharp"], []),
 "010_MivorioEmpresarialDesignViewMode": ("Mivorio.Empresarial.Design.ViewModels", ["003_Mivorio/Mivorio.Empresarial.DBO","007_MivorioEmpresarial/Mivorio.Empresarial","008_MivorioEmpresarialBDTabelas/Mivorio.Empresarial.BD.Tabelas","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","012_MivorioEmpresarialIntegracaoEcom/Mivorio.Empresarial.IntegracaoEcommerce","013_MivorioEmpresarialNegocios/Mivorio.Empresarial.Negocios","014_MivorioEmpresarialRepositorio/Mivorio.Empresarial.Repositorio","016_MivorioEmpresarialUtilitarios/Mivorio.Empresarial.Utilitarios"], ["System.Windows.Forms","System.Drawing","System.Data.Linq","Microsoft.CSharp"], [("Caliburn.Micro.Core","5.0.258"),("linq2db","6.6.0")]),
 "005_MivorioEmpresarialDesign": ("Mivorio.Empresarial.Design", ["010_MivorioEmpresarialDesignViewMode/Mivorio.Empresarial.Design.ViewModels","011_MivorioEmpresarialEntities/Mivorio.Empresarial.Entities","013_MivorioEmpresarialNegocios/Mivorio.Empresarial.Negocios"], ["WindowsFormsIntegration","System.Windows.Forms","Microsoft.CSharp"], [("Caliburn.Micro.Core","5.0.258")]),
}
for folder,(asm,refs,frefs,pkgs) in parts.items():
    wpf = folder.startswith(("010","005"))
    lines = ['<Project Sdk="Microsoft.NET.Sdk">','  <PropertyGroup>']
    if folder.startswith("005"): lines.append('    <OutputType>WinExe</OutputType>')
    lines.append(f'    <AssemblyName>{asm}</AssemblyName>')
    lines.append(f'    <RootNamespace>{asm}</RootNamespace>')
    if wpf: lines += ['    <UseWPF>true</UseWPF>','    <UseWindowsForms>true</UseWindowsForms>']
    if folder.startswith("005"): lines.append('    <EnableDefaultApplicationDefinition>false</EnableDefaultApplicationDefinition>')
    lines.append('  </PropertyGroup>')
    if folder.startswith("005"):
        lines += ['  <ItemGroup>','    <ApplicationDefinition Include="src\\App.xaml" />','  </ItemGroup>']
    if refs:
        lines.append('  <ItemGroup>')
        for r in refs:
            d,a = r.split("/")
            lines.append(f'    <ProjectReference Include="..\\{d}\\{a}.csproj" />')
        lines.append('  </ItemGroup>')
    if frefs or pkgs:
        lines.append('  <ItemGroup>')
        for f in frefs: lines.append(f'    <Reference Include="{f}" />')
        for p,v in pkgs: lines.append(f'    <PackageReference Include="{p}" Version="{v}" />')
        lines.append('  </ItemGroup>')
    lines += ['  <ItemGroup Label="NotYetBuilding">','  </ItemGroup>','</Project>','']
    open(f"{folder}/{asm}.csproj","w").write("\n".join(lines))
