<%@ WebService Class="TechDirectorWebService.TechDirectorWebservice" %>
