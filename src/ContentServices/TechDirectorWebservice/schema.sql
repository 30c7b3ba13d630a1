CREATE DATABASE IF NOT EXISTS dbo;
USE dbo;
CREATE TABLE IF NOT EXISTS LastContentItem (LastId INT NOT NULL);
INSERT INTO LastContentItem SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT * FROM LastContentItem);
CREATE TABLE IF NOT EXISTS CustomType (CustomTypeId INT PRIMARY KEY, EventId INT, BaseContentTypeId INT);
CREATE TABLE IF NOT EXISTS ContentItem (ContentItemId INT PRIMARY KEY, EventId INT, MediumId INT);
CREATE TABLE IF NOT EXISTS CustomTypeElement (CustomTypeId INT, ElementId INT);
CREATE USER IF NOT EXISTS techdirector@localhost IDENTIFIED BY 'techdirector';
GRANT ALL ON dbo.* TO techdirector@localhost;
DELIMITER //
CREATE OR REPLACE PROCEDURE LastContentItemUpdate(Increment INT)
BEGIN
	START TRANSACTION;
	UPDATE LastContentItem SET LastId = LastId + Increment;
	SELECT LastId FROM LastContentItem;
	COMMIT;
END//
CREATE OR REPLACE PROCEDURE CustomTypeBaseContentTypeSelectByEventId(eventid INT)
	SELECT c.CustomTypeId, c.BaseContentTypeId FROM CustomType c WHERE c.EventId = eventid//
CREATE OR REPLACE PROCEDURE ContentItemIdMediumIdByEventId(eventid INT)
	SELECT i.ContentItemId, i.MediumId FROM ContentItem i WHERE i.EventId = eventid//
CREATE OR REPLACE PROCEDURE CustomTypeIdElementIdSelect_ByEventId(eventid INT)
	SELECT e.CustomTypeId, e.ElementId FROM CustomTypeElement e JOIN CustomType c ON c.CustomTypeId = e.CustomTypeId WHERE c.EventId = eventid//
